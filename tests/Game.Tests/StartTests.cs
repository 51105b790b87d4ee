/*
 * Follows a fresh start. After one second the MainMenu scene is up with its black panel faded out
 * and game services initialized. 2.5 s later the Intro scene is active, with all three surveys
 * saved as not done and no errors.
 */
using System;
using EasyMobile;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void AfterTheSplashTheIntroLoadsWithTheSurveysSavedAndGameServicesStarted()
    {
        Environment.SetEnvironmentVariable("GAME_USER", "Ada");
        Player.Start();

        Engine.Run(1);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(0, GameObject.Find("BlackPanel").GetComponent<CanvasGroup>().alpha);
        Assert.True(GameServices.IsInitialized());

        Engine.Run(2.5f);
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { false, false, false }, SaveFile.SurveysCompleted);
        Assert.Empty(Errors);
    }
}
