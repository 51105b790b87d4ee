/*
 * Tests of the Game scene loaded straight after the start, each on a level chosen through the
 * temporary data. Play picks the level and loads the scene, and Until steps frames one at a time
 * until a condition holds. The tests tap particles and buttons through Player and check scores,
 * texts, panel alphas, audio lines and the pause state that the game managers expose.
 */
using System;
using Package.EventManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Scene Game loaded straight from the start, on a given level.
/// </summary>
public class GameTests : GameTest
{
    /// <summary>
    /// The level is written after the start and before the load, so the Game scene reads it as it
    /// is built; a second Play in a test reloads the scene on the new level.
    /// </summary>
    static void Play(int _level)
    {
        Player.Start();
        Temporary.currentLevel = _level;
        SceneManager.LoadScene("Game");
    }

    /// <summary>
    /// The condition is checked before each step, so a condition already true takes no frame. After
    /// 3000 steps without it, the test fails instead of hanging.
    /// </summary>
    static void Until(Func<bool> _condition)
    {
        for (int frames = 0; !_condition(); frames++)
        {
            Assert.True(frames < 3000, "waited too long");
            Engine.Step();
        }
    }

    static string TextOf(string _name) => Find<Text>(_name).text;
    static bool Paused => ServerPattern.Invoke<bool>(PauseTopics.GetIsPausedValue);
    static void Shows(params string[] _lines) => Assert.All(_lines, _line => Assert.Contains(_line, Player.Look()));
    /// <summary>
    /// Child 1 of a particle holds its feedback text.
    /// </summary>
    static Text Feedback(string _particle) => GameObject.Find(_particle).transform.GetChild(1).GetComponent<Text>();

    [Fact]
    public void TheTutorialOfLevel0ShowsItsPanelsThenTheGameStarts_OtherLevelsStartAtOnce()
    {
        // Level 0 opens its tutorial first, with the game canvas hidden until the third
        // TutorialNext closes it.
        Play(0);
        Engine.Run(.5f);
        Assert.Contains("[audio] Gameplay", Lines);
        Shows("TutorialImage: [TutorialTapBad]");
        Assert.Equal(0, Alpha("GameCanvas"));
        Player.Tap("TutorialNext");
        Engine.Run(.5f);
        Shows("TutorialText: Lascia stare quelle buone: se le tocchi perdi 20 punti.");
        Player.Tap("TutorialNext");
        Engine.Run(.5f);
        Shows("TutorialImage: [TutorialLine]");
        Player.Tap("TutorialNext");
        Engine.Run(1.5f);
        Assert.Equal(0, Alpha("Tutorial"));
        Assert.Equal(1, Alpha("GameCanvas"));

        // Level 2 has no tutorial, so the game canvas shows and the tutorial stays hidden.
        Play(2);
        Engine.Run(1);
        Assert.Equal(1, Alpha("GameCanvas"));
        Assert.Equal(0, Alpha("Tutorial"));
        Assert.Empty(Errors);
    }

    [Fact]
    public void ParticlesOfTheLevelFallAlongItsPathAndTapsScore()
    {
        Play(1);
        Engine.Run(.5f);
        Assert.Equal(0, Alpha("GameCanvas"));
        Until(() => GameObject.Find("BadParticle (0)") != null);
        RectTransform good = Find<RectTransform>("GoodParticle (0)");
        Vector2 start = good.anchoredPosition;
        Engine.Run(.5f);
        Assert.Equal((1f, "1:25"), (Alpha("GameCanvas"), TextOf("Time")));
        Shows("Background: [BackgroundMouth]", "Enemy: [JunkFood]", "Max: [MaxMouthBack]", "BadParticle (0): [JunkFood]", "GoodParticle (0): [HealthyFood]");

        // A tapped bad particle gives +10, green feedback and a green Dard at 0 degrees.
        Player.Execute("tap BadParticle (0)");
        Assert.Equal("10", TextOf("Score"));
        Assert.Equal(("+10", Color.green), (Feedback("BadParticle (0)").text, Feedback("BadParticle (0)").color));
        Assert.Equal((Color.green, 0f), (Find<Image>("Dard").color, Find<RectTransform>("Dard").localEulerAngles.z));
        Assert.Contains("[audio] Tap", Lines);
        Shows("Explosion: [Explosion]");

        // Level 1's path: 9 legs of 5/9 s, the first 100 right and 1728/9 down (one frame of it was done at the
        // start), the last ending 1728 (90% of the screen) below the spawn point; then back to the pool.
        Engine.Run(5);
        Assert.False(good.gameObject.activeSelf);
        Assert.Equal(start.x - 6, good.anchoredPosition.x, .01f);
        Assert.Equal(start.y + 11.52f - 1728, good.anchoredPosition.y, .01f);
        // Once the first good particle is back in the pool, the test waits for the next one to
        // appear.
        Until(() => GameObject.Find("GoodParticle (1)") != null);
        // A tapped good particle costs 20: 10 - 20 = -10, with red feedback and the Dard turned
        // red to 180 degrees.
        Player.Tap("GoodParticle (1)");
        Assert.Equal("-10", TextOf("Score"));
        Assert.Equal(("-20", Color.red), (Feedback("GoodParticle (1)").text, Feedback("GoodParticle (1)").color));
        Assert.Equal((Color.red, 180f), (Find<Image>("Dard").color, Find<RectTransform>("Dard").localEulerAngles.z));
        Assert.Empty(Errors);
    }

    [Fact]
    public void TheNinetySecondsAreSplitEvenlyAmongTheStages()
    {
        Play(2);
        // Level 2's stages are replaced with three stages of one bad particle each.
        LevelSpawnDatabase stages = ScriptableObject.CreateInstance<LevelSpawnDatabase>();
        stages.timeLapses = Array.ConvertAll(new int[3], _ => new LevelSpawnDatabase.TimeLapseClass { badParticles = 1 });
        Find<SpawnGenerator>("GameManagers").repo.databases[2] = stages;

        // Three stages of 30 s, a bad particle in the middle of each: at 15, 45 and 75 s after the start.
        Engine.Run(27);
        // At 27 s only the first particle, at 15 s, has come; by 47 s the second, due at 45 s, has
        // appeared.
        Assert.Null(GameObject.Find("BadParticle (1)"));
        Engine.Run(20);
        Assert.NotNull(GameObject.Find("BadParticle (1)"));
        Assert.Empty(Errors);
    }

    [Fact]
    public void ABadParticlePastTheLineCostsALife_NoneLeftOpensGameOver_ContinueOrExit()
    {
        Play(2);
        // A bad particle crossing the line costs 20 and one life and plays WrongAnswer.
        Until(() => TextOf("Score") == "-20");
        Shows("Life1: [GreyCross]", "Life3: [RedCross]", "Feedback: -20", "Explosion: [Explosion]");
        Assert.Contains("[audio] WrongAnswer", Lines);
        // Exploding on the line, it takes no tap.
        Player.Tap("BadParticle (0)");
        Assert.Equal("-20", TextOf("Score"));

        // Game over comes once three lives are lost: 3 × -20 gives the shown -60. The game is then
        // paused, so the time text holds through 3 s.
        Until(() => Alpha("GameOverPanel") == 1);
        Shows("Score: -60", "Life1: [RedCross]", "Continue: [Continue]");
        string time = TextOf("Time");
        Engine.Run(3);
        Assert.True(Paused);
        Assert.Equal(time, TextOf("Time"));
        // Continue resumes the game, closes the panel, greys the lives again and shows -160.
        Player.Tap("Continue");
        Engine.Run(.5f);
        Shows("Score: -160", "Life1: [GreyCross]", "Life3: [GreyCross]");
        Assert.False(Paused);
        Assert.Equal(0, Alpha("GameOverPanel"));

        Until(() => Alpha("GameOverPanel") == 1);
        // Exit asks for confirmation in place of the game-over buttons. No brings the buttons
        // back, and Yes loads GameMenu by the next frame.
        Player.Tap("Exit");
        Engine.Run(.5f);
        Assert.Equal((0f, 1f), (Alpha("GameOverButtons"), Alpha("ExitConfirm")));
        Player.Tap("No");
        Engine.Run(.5f);
        Assert.Equal((1f, 0f), (Alpha("GameOverButtons"), Alpha("ExitConfirm")));
        Player.Tap("Exit");
        Engine.Run(.5f);
        Player.Tap("Yes");
        Engine.Step();
        Assert.Equal("GameMenu", SceneManager.GetActiveScene().name);
        Assert.Empty(Errors);
    }

    [Fact]
    public void PauseHoldsTheCountdownAndTheParticles_ResumeRestartBack()
    {
        Play(1);
        Until(() => GameObject.Find("BadParticle (0)") != null);
        RectTransform particle = Find<RectTransform>("BadParticle (0)");
        // Pausing freezes both the countdown and the particle through 3 s. The Pause button is
        // hidden, so Find can no longer reach it.
        Player.Tap("Pause");
        (string, Vector2) held = (TextOf("Time"), particle.anchoredPosition);
        Engine.Run(3);
        Assert.Equal(held, (TextOf("Time"), particle.anchoredPosition));
        Assert.Equal(1, Alpha("PausePanel"));
        Assert.Null(GameObject.Find("Pause"));

        Player.Tap("Resume");
        Engine.Run(1.5f);
        Assert.NotEqual(held, (TextOf("Time"), particle.anchoredPosition));
        Player.Tap("Pause");
        // Restart reloads Game, and the Gameplay music starts again as the last line printed.
        Player.Tap("Restart");
        Engine.Run(.5f);
        Assert.Equal(new[] { "[scene] Game", "[audio] Gameplay" }, Lines[^2..]);
        Engine.Run(1.5f);
        Player.Tap("Pause");
        // Back from the pause panel loads GameMenu.
        Player.Tap("Back");
        Engine.Run(.5f);
        Assert.Equal("GameMenu", SceneManager.GetActiveScene().name);
        Assert.Empty(Errors);
    }

    [Fact]
    public void At0_00TheLevelCompletedPanelListsTheCountersAndNextTakesTheScoreToTheQuiz()
    {
        Play(3);
        int next = 1;
        // The score check allows only one tap on a good particle, made before any bad tap. Bad
        // particles from 1 on are tapped as they appear.
        Until(() =>
        {
            // The first bad particle and the first good one are let through, the others tapped as they come.
            if (GameObject.Find("GoodParticle (1)") != null && TextOf("Score") == "0")
                Player.Tap("GoodParticle (1)");
            if (GameObject.Find("BadParticle (" + next + ")") != null)
                Player.Tap("BadParticle (" + next++ + ")");
            return Alpha("LevelCompletedPanel") == 1;
        });
        // Bad particles 1 to 25 were tapped, so next ends at 26.
        Assert.Equal(26, next);
        Assert.Equal("0:00", TextOf("Time"));
        // 25 taps × 10 give 250, with -20 for the bad particle let through and -20 for the good
        // one tapped: 250 - 20 - 20 = 210.
        Assert.Equal("Fumo: 250\nFumo passato: -20\nSport: -20\nContinua: 0", TextOf("Counters"));
        Assert.Equal("Punteggio: 210", TextOf("FinalScore"));
        Assert.True(Paused);

        // Next stores the final score in the temporary data and loads Quiz.
        Player.Tap("LevelNext");
        Engine.Run(.5f);
        Assert.Equal(210, Temporary.gameSceneScore);
        Assert.Equal("Quiz", SceneManager.GetActiveScene().name);
        Assert.Empty(Errors);
    }
}
