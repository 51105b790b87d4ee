/*
 * Tests of the GameMenu scene, each built by Menu: the game is started with an optional user, the
 * save data is overwritten and the menu is loaded again so it is built from those values. Each
 * test then drives it through Player taps and Engine.Run and checks the result in UI components
 * found by object name, in the printed device lines and in the saved and temporary data.
 */
using System;
using Package.EventManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameMenuTests : GameTest
{
    /// <summary>
    /// Gives the name of the Image's sprite, so an object whose Image has no sprite fails the test
    /// with an exception.
    /// </summary>
    static string Sprite(string _name) => Find<Image>(_name).sprite.name;

    /// <summary>
    /// The game started (signed in as the user, if any), a save with the last level and the scores, then the menu.
    /// </summary>
    static void Menu(int _lastLevel, int[] _scores = null, string _user = null)
    {
        // Setting null removes the variable, so a call without a user starts the game with no
        // user.
        Environment.SetEnvironmentVariable("GAME_USER", _user);
        Player.Start();
        Engine.Run(0.6f);
        // The values are written only after the start has run for 0.6 s, and GameMenu is loaded
        // again so the menu reads them rather than what the start left.
        Saved.LastLevelUnlocked = _lastLevel;
        // A score of -1 marks a level never scored; by default only level 0 has one, 120.
        Saved.ScoreLevels = _scores ?? new[] { 120, -1, -1, -1, -1 };
        SceneManager.LoadScene("GameMenu");
        Engine.Run(0.1f);
    }

    [Fact]
    public void LevelMapUnlocksUpToTheLastLevelPulsesTheNewestAndLoadsPreLevel()
    {
        Menu(1);
        // With last level 1, indices 0 and 1 (Nose, Mouth) are unlocked and the three after them
        // are locked.
        Assert.Equal(new[] { "LevelUnlocked", "LevelUnlocked", "LevelLocked", "LevelLocked", "LevelLocked" },
            Array.ConvertAll(new[] { "Nose", "Mouth", "Throat", "Lungs", "Brain" }, Sprite));
        // A locked level's name is hidden, the newest unlocked one pulses so its alpha changes
        // within 0.3 s, and an older one stays at full alpha.
        Assert.Equal(0, Find<Text>("BrainName").color.a);
        float pulse = Find<Text>("MouthName").color.a;
        Engine.Run(0.3f);
        Assert.NotEqual(pulse, Find<Text>("MouthName").color.a);
        Assert.Equal(1, Find<Text>("NoseName").color.a);

        // The tap on the locked Throat is only logged as ignored; the tap on Mouth sets the
        // current level to 1 and loads PreLevel.
        Player.Tap("Throat");
        Player.Tap("Mouth");
        Engine.Run(0.4f);

        Assert.Contains("[host] tap on Throat ignored", Lines);
        Assert.Equal(1, Temporary.currentLevel);
        Assert.Equal("PreLevel", SceneManager.GetActiveScene().name);
        Assert.Empty(Errors);
    }

    [Fact]
    public void TheLastLevelPulsesOnlyUntilTheMenuHasShownIt()
    {
        // Loading the menu with Brain as the last level has already marked it as clicked, so on
        // the next load its name stays at full alpha.
        Menu(4);
        Assert.True(Saved.LastLevelClicked);
        float pulse = Find<Text>("BrainName").color.a;
        Engine.Run(0.3f);
        Assert.NotEqual(pulse, Find<Text>("BrainName").color.a);

        SceneManager.LoadScene("GameMenu");
        Engine.Run(0.3f);

        Assert.Equal(1, Find<Text>("BrainName").color.a);
        Assert.Equal("LevelUnlocked", Sprite("Brain"));
    }

    [Fact]
    public void ScoresShowOneLinePerLevelAndADashForNone()
    {
        Menu(2, new[] { 120, -1, 35, -1, -1 });

        // One line per level, each -1 shown as a dash: 120, -1, 35, -1, -1 gives 120, -, 35, -, -.
        Assert.Equal("120\n-\n35\n-\n-", Find<Text>("Scores").text);
    }

    [Fact]
    public void EncyclopediaLocksTabsPastTheProgressAndShowsAnOpenTabsParticle()
    {
        Menu(1);
        // With progress 1, HealthyFood and JunkFood are open, while Smog and MeGood show the
        // Bloccato label or the padlock sprite.
        Assert.Equal("Cibo sano", Find<Text>("HealthyFoodLabel").text);
        Assert.Equal("HealthyFood", Sprite("HealthyFood"));
        Assert.Equal("Bloccato", Find<Text>("SmogLabel").text);
        Assert.Equal("Padlock", Sprite("MeGood"));

        // A locked tab takes no tap, so the info panel stays hidden.
        Player.Tap("Smog");
        Engine.Run(0.3f);
        Assert.Equal(0, Find<CanvasGroup>("InfoPanel").alpha);

        Player.Tap("JunkFood");
        Engine.Run(0.3f);
        // JunkFood is entry 2 of the particle database, and the panel shows that entry's name,
        // image and description.
        ParticleDatabase.ParticleInfo junkFood = Build.Data<ParticleDatabase>("ParticleDatabase").particles[2];
        Assert.Contains("InfoName: " + junkFood.particleName, Player.Look());
        Assert.Contains("InfoImage: [JunkFood]", Player.Look());
        Assert.Contains("InfoText: " + junkFood.particleDescription, Player.Look());

        Player.Tap("CloseInfo");
        Engine.Run(0.3f);
        Assert.Equal(0, Find<CanvasGroup>("InfoPanel").alpha);
        Assert.DoesNotContain(Player.Look(), _line => _line.StartsWith("InfoName"));
        Assert.Contains("[host] tap on Smog ignored", Lines);
        Assert.Empty(Errors);
    }

    [Fact]
    public void MenuMusicStartsUnlessOnAndButtonsPlayTheirClipAndOpenTheirLinkOncePerPress()
    {
        Menu(1);
        // The lines are searched only from the menu's load on; the menu's clip is not played again
        // at that point.
        Assert.DoesNotContain("[audio] IntroMenu", Lines[Array.IndexOf(Lines, "[scene] GameMenu")..]);
        // Switching the music to Gameplay first makes the next menu load play IntroMenu again.
        ServerPattern.Invoke<Coroutine, AudioClipName>(SoundManagerTopics.SwitchMusic, AudioClipName.Gameplay);
        SceneManager.LoadScene("GameMenu");
        Engine.Run(0.1f);
        Assert.Equal("[audio] IntroMenu", Lines[^1]);

        Player.Tap("Pollen");
        // The Tap clip is printed at once, before any frame runs.
        Assert.Equal("[audio] Tap", Lines[^1]);
        // The second quick tap adds no link. The link of a press opens between 0.2 and 0.3 s after
        // it, so the three taps give two links in all.
        Player.Tap("Website");
        Player.Tap("Website");
        Engine.Run(0.2f);
        Assert.DoesNotContain(Lines, _line => _line.StartsWith("[url]"));
        Engine.Run(0.1f);
        Player.Tap("Website");
        Engine.Run(0.3f);

        Assert.Equal(2, Array.FindAll(Lines, _line => _line == "[url] http://www.salute.gov.it").Length);
        Assert.Empty(Errors);
    }

    [Fact]
    public void AtStartTheTotalScoreIsReportedWhenSignedInOnlineAndTheCodesConditionsHold()
    {
        // Ada is signed in, and the scores 120, 40 and 10 make a total of 170.
        Menu(3, new[] { 120, 40, 10, -1, -1 }, "Ada");
        Player.Tap("Leaderboard");
        // The board prints no scores both after this first menu and after the one loaded while
        // offline.
        Assert.EndsWith(": no scores", Lines[^1]);
        Saved.LastLevelUnlocked = 2;
        Player.Execute("offline");
        SceneManager.LoadScene("GameMenu");
        Player.Execute("online");
        Player.Tap("Leaderboard");
        Assert.EndsWith(": no scores", Lines[^1]);

        // The service answers a frame after each call.
        SceneManager.LoadScene("GameMenu");
        Engine.Run(0.1f);
        Assert.Contains("Your score has been successfully reported", Lines);
        Saved.ScoreLevels = new[] { 50, -1, -1, -1, -1 };
        SceneManager.LoadScene("GameMenu");
        Engine.Run(0.1f);
        Player.Tap("Leaderboard");

        Assert.Contains("There is no new best score, don't report your score", Lines);
        Assert.Equal("[leaderboard] Leaderboard-Score-ASMA-Game-Over: Ada 170", Lines[^1]);
        Assert.Empty(Errors);
    }

    [Fact]
    public void LeaderboardButtonSignsInOrOpensTheOfflineAlertWithItsBackAndSettingsButtons()
    {
        Menu(1);
        Player.Tap("Leaderboard");
        // With no user, the Leaderboard tap tries to sign in, and the sign-in fails.
        Assert.Contains("Player is not authenticated, cannot report your score", Lines);
        Assert.Equal("[services] sign-in failed", Lines[^1]);

        // While offline, the same button opens the offline alert instead. Its Settings button
        // starts Android's settings activity, and Back hides the alert again.
        Player.Execute("offline");
        Player.Tap("Leaderboard");
        Engine.Run(0.3f);
        Assert.Equal(1, Find<CanvasGroup>("OfflineAlert").alpha);
        Player.Tap("Settings");
        Assert.Equal("[android] startActivity(android.content.Intent android.settings.SETTINGS)", Lines[^1]);
        Player.Tap("Back");
        Engine.Run(0.3f);

        Assert.Equal(0, Find<CanvasGroup>("OfflineAlert").alpha);
        Assert.Empty(Errors);
    }
}
