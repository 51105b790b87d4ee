/*
 * Drives the survey for level index 1 from a prepared save. The invitation appears after a delay,
 * and Yes opens the level's survey link. Pausing and resuming after that link shows thanks, sets
 * the first completed-survey entry and adds 300 to the level's score. The bonus is withheld when
 * that entry is already set, and pausing without the link changes nothing. No and Next both return
 * to GameMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SurveyTests : GameTest
{

    /// <summary>
    /// The survey of level 2 (index 1), with level 2 scored 250 and the first survey as given.
    /// </summary>
    static void LoadSurvey(bool _firstSurveyDone)
    {
        Player.Start();
        PermanentData permanent = Saved;
        permanent.PlayerName = "Ada";
        permanent.SurveysCompleted = new[] { _firstSurveyDone, false, false };
        permanent.ScoreLevels = new[] { 100, 250, -1, -1, -1 };
        // Level index 1 picks the second score, 250, which the bonus raises to 550.
        Temporary.currentLevel = 1;
        SceneManager.LoadScene("Survey");
        Engine.Run(1);
    }

    [Fact]
    public void YesOpensTheLinkAndOnReturnThanksSavesTheSurveyAndGivesTheBonusOnce()
    {
        LoadSurvey(false);
        Assert.Equal(0, Alpha("Choice"));
        Player.Tap("Yes");
        // Yes does nothing before the choice fades in, which takes up to 4 s.
        Assert.DoesNotContain("[url] https://example.org/sondaggio/livello-2", Lines);

        Engine.Run(4);
        Assert.StartsWith("Ada, avresti voglia di aiutarmi", GameObject.Find("InvitationText").GetComponent<Text>().text);
        Assert.Equal(1, Alpha("Choice"));
        Player.Tap("Yes");
        Assert.Contains("[url] https://example.org/sondaggio/livello-2", Lines);

        // Pausing after the link hides the invitation; resuming shows the thanks within 3 s.
        Engine.SendApplicationPause(true);
        Assert.Equal(0, Alpha("Invitation"));
        Engine.SendApplicationPause(false);
        Engine.Run(3);
        Assert.Equal(1, Alpha("Thanks"));
        Assert.Equal("Grazie mille per il tuo aiuto, ti sono stati assegnati 300 punti!", GameObject.Find("ThanksText").GetComponent<Text>().text);
        // A second pause and resume must not add the bonus again, so the score stays 550.
        Engine.SendApplicationPause(true);
        Engine.SendApplicationPause(false);
        Assert.Equal(new[] { true, false, false }, SaveFile.SurveysCompleted);
        Assert.Equal(new[] { 100, 550, -1, -1, -1 }, SaveFile.ScoreLevels);

        Player.Tap("Next");
        Engine.Run(.1f);
        Assert.Equal("GameMenu", SceneManager.GetActiveScene().name);
        Assert.Empty(Errors);
    }

    [Fact]
    public void ADoneSurveyGivesNoSecondBonus()
    {
        LoadSurvey(true);
        Engine.Run(4);
        Player.Tap("Yes");
        Engine.SendApplicationPause(true);
        Engine.SendApplicationPause(false);
        Engine.Run(3);

        Assert.Equal(1, Alpha("Thanks"));
        Assert.Equal(new[] { 100, 250, -1, -1, -1 }, SaveFile.ScoreLevels);
        Assert.Empty(Errors);
    }

    [Fact]
    public void PauseWithoutTheLinkChangesNothingAndNoGoesBackToTheMenu()
    {
        LoadSurvey(false);
        Engine.Run(4);
        // Without a tap on Yes, the pause cycle leaves the invitation up and no thanks shows.
        Engine.SendApplicationPause(true);
        Engine.SendApplicationPause(false);
        Engine.Run(1);
        Assert.Equal(1, Alpha("Invitation"));
        Assert.Equal(0, Alpha("Thanks"));

        Player.Tap("No");
        Engine.Run(.1f);
        Assert.Equal("GameMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { false, false, false }, SaveFile.SurveysCompleted);
        Assert.Empty(Errors);
    }
}
