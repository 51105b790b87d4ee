/*
 * Exercises the Quiz scene from a prepared save. LoadQuiz writes the name, surveys, scores and
 * unlocked level, sets the current level and game-scene score in the temporary data, and opens the
 * scene. Play taps through one answer per question and advances to the level total. The tests
 * cover the timer, answer sprites and points, the end dialogue, the saved best score and unlocked
 * level, where the game goes after the quiz, and the final panel's share flow.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class QuizTests : GameTest
{
    /// <summary>
    /// GameObject.Find returns null for absent or inactive objects, so these helpers fail rather
    /// than return a value when the name is not in the live scene.
    /// </summary>
    static string Text(string _name) => GameObject.Find(_name).GetComponent<Text>().text;
    static string Sprite(string _name) => GameObject.Find(_name).GetComponent<Image>().sprite.name;

    /// <summary>
    /// A save with the player's name, no survey done, these scores and unlocked level, and the quiz of the level.
    /// </summary>
    static void LoadQuiz(int _level, int _gameScore, int[] _scores, int _unlocked, bool[] _surveys = null)
    {
        Player.Start();
        Saved.PlayerName = "Ada";
        // Without a survey array, all three surveys start as not done.
        Saved.SurveysCompleted = _surveys ?? new bool[3];
        Saved.ScoreLevels = _scores;
        Saved.LastLevelUnlocked = _unlocked;
        TemporaryData temporary = Temporary;
        temporary.currentLevel = _level;
        temporary.gameSceneScore = _gameScore;
        SceneManager.LoadScene("Quiz");
        // The wait lets the opening dialogue appear before the caller taps.
        Engine.Run(1.5f);
    }

    /// <summary>
    /// Starts the quiz, taps one answer per question, then moves the end dialogue on to the level's total.
    /// </summary>
    static void Play(params int[] _answers)
    {
        Player.Tap("DialogueNext");
        Engine.Run(1);
        foreach (int answer in _answers)
        {
            Player.Tap("Answer" + answer);
            // Four seconds per answer lets the feedback finish and the next question come up.
            Engine.Run(4);
        }
        Player.Tap("DialogueNext");
        Engine.Run(2);
    }

    [Fact]
    public void QuizTimesOutScoresAnswersEndsWithTheDialogueAndSavesTheLevel()
    {
        // Level 0 with 200 points carried from the game scene and an old best of 100.
        LoadQuiz(0, 200, new[] { 100, -1, -1, -1, -1 }, 0);
        Assert.Equal("Ottimo risultato!\nVediamo se conosci bene il nostro nemico!", Text("DialogueText"));

        Player.Tap("DialogueNext");
        Engine.Run(1);
        Assert.Equal(1, Alpha("QuizPanel"));
        Assert.Equal("Quando nell'aria c'è tanto polline, cosa conviene fare?", Text("Question"));
        Assert.Equal("Tenere le finestre chiuse", Text("Answer1Text"));
        Assert.InRange(GameObject.Find("TimerBar").GetComponent<Image>().fillAmount, .9f, .99f);

        // The timer sound starts between 13 and 14 s after the tap that opened the quiz.
        Engine.Run(12);
        Assert.DoesNotContain("[audio] Time", Lines);
        Engine.Run(1);
        Assert.Contains("[audio] Time", Lines);
        // At about 21.5 s the question gives way to the timeout message, and 3.5 s later the
        // second question shows.
        Engine.Run(7.5f);
        Assert.Equal("Ops!\nTempo scaduto!", Text("Question"));
        Engine.Run(3.5f);
        Assert.Equal("Da dove è meglio far entrare l'aria?", Text("Question"));

        Player.Tap("Answer0");
        Engine.Run(.2f);
        // A tapped answer turns yellow first and about a second later green or red.
        Assert.Equal("AnswerYellow", Sprite("Answer0"));
        Engine.Run(1);
        Assert.Equal("AnswerGreen", Sprite("Answer0"));
        Assert.Equal("Bravo!\nRisposta esatta: +50", Text("Question"));
        Engine.Run(3);
        Player.Tap("Answer3");
        Engine.Run(1.2f);
        Assert.Equal("AnswerRed", Sprite("Answer3"));
        Assert.Equal("Accidenti! Risposta Sbagliata!", Text("Question"));

        Engine.Run(3);
        Assert.Equal(0, Alpha("QuizPanel"));
        // One right answer of three gives 50; the level total adds the 200 from the game scene, 50
        // + 200 = 250, which beats the old 100, so it is a new record and level 1 unlocks.
        Assert.Equal("Una risposta giusta: è un inizio! Con un po' di ripasso andrà meglio.\nIl tuo punteggio: 50", Text("DialogueText"));
        Player.Tap("DialogueNext");
        Engine.Run(2);
        Assert.Equal("Il tuo punteggio per il primo livello è: 250\n<color=#449226FF><i>New Record!</i></color>", Text("DialogueText"));
        Assert.Equal(new[] { 250, -1, -1, -1, -1 }, SaveFile.ScoreLevels);
        Assert.Equal(1, SaveFile.LastLevelUnlocked);

        Player.Tap("DialogueNext");
        Engine.Run(1);
        Assert.Equal("GameMenu", SceneManager.GetActiveScene().name);
        Assert.Empty(Errors);
    }

    [Theory]
    [InlineData(1, false, 1, "Survey")]
    [InlineData(3, false, 4, "Survey")]
    [InlineData(2, true, 4, "FinalPanel")]
    [InlineData(2, true, 2, "GameMenu")]
    public void AfterTheEndDialogueTheSurveyComesFirstThenTheFinalPanelOnceAllIsUnlocked(int _level, bool _surveyDone, int _unlocked, string _route)
    {
        // Only the survey entry of the quiz's level is set; level 1 uses index 0.
        bool[] surveys = new bool[3];
        surveys[_level - 1] = _surveyDone;
        LoadQuiz(_level, 0, new[] { -1, -1, -1, -1, -1 }, _unlocked, surveys);
        Play(3, 3, 3);

        Player.Tap("DialogueNext");
        Engine.Run(1);

        string scene = SceneManager.GetActiveScene().name;
        // Final panel counts when the scene stays Quiz with that panel shown. The cases show an
        // undone survey routes to Survey, and a done one routes to the final panel only with level
        // 4 unlocked, else to GameMenu.
        Assert.Equal(_route, scene == "Quiz" && Alpha("FinalPanel") == 1 ? "FinalPanel" : scene);
        Assert.Empty(Errors);
    }

    [Theory]
    [InlineData(-1, 0, 350, 1)]
    [InlineData(500, 3, 500, 3)]
    public void TheSavedScoreIsTheBestOneAndTheUnlockedLevelNeverGoesBack(int _oldScore, int _unlocked, int _saved, int _savedUnlocked)
    {
        LoadQuiz(0, 200, new[] { _oldScore, -1, -1, -1, -1 }, _unlocked);
        // Answers 1, 0, 2 are all right, 3 × 50 = 150, plus 200 from the game gives 350; the save
        // keeps the higher of old and new, so 500 beats 350, and an unlocked level of 3 does not
        // drop to 1.
        Play(1, 0, 2);

        Assert.Equal("Il tuo punteggio per il primo livello è: 350", Text("DialogueText"));
        Assert.Equal(_saved, SaveFile.ScoreLevels[0]);
        Assert.Equal(_savedUnlocked, SaveFile.LastLevelUnlocked);
        // The game-scene score is reset once it has been added to the total.
        Assert.Equal(0, Temporary.gameSceneScore);
    }

    [Fact]
    public void TheFinalPanelShowsNameAndTotalAndShareFlashesAndSharesTheScreen()
    {
        // The final total adds the saved 100, 200 and 300 to the new level 4 result of 100,
        // skipping the -1 entry: 700.
        LoadQuiz(4, 100, new[] { 100, -1, 200, 300, -1 }, 4, new[] { true, true, true });
        Play(3, 3, 3);
        Player.Tap("DialogueNext");
        Engine.Run(1);
        Assert.Equal("Complimenti Ada!\nHai aiutato Max in tutti i livelli.\nPunteggio totale: 700", Text("FinalText"));

        // While sharing, the share group hides and Next is gone, then the flash shows; the
        // screenshot is logged only after the flash fades and the group comes back.
        Player.Tap("Share");
        Engine.Run(.3f);
        Assert.Equal(0, Alpha("ShareGroup"));
        Assert.Null(GameObject.Find("Next"));
        Engine.Run(.2f);
        Assert.True(Alpha("Flash") > 0);
        Assert.DoesNotContain(Lines, _line => _line.StartsWith("[share]"));
        Engine.Run(.6f);
        Assert.Contains("[share] Screenshot 1080x1920", Lines);
        Assert.Equal(0, Alpha("Flash"));
        Assert.Equal(1, Alpha("ShareGroup"));
        Assert.True(GameObject.Find("Share").GetComponent<Button>().interactable);

        Player.Tap("Next");
        Engine.Run(1);
        Assert.Equal("GameMenu", SceneManager.GetActiveScene().name);
        Assert.Empty(Errors);
    }
}
