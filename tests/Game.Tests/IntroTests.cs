/*
 * Drives the intro scene through the test harness. A theory starts the game with and without a
 * GAME_USER value and walks every dialogue step of the intro's sequences. For each step it checks
 * when the Next button unlocks, the shown sprite and text, and how the input fields filter typed
 * text. It then checks the saved completion flag, the saved name and the jump to GameMenu. A
 * second test loads a manager with no sequences and expects one error and no completion.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class IntroTests : GameTest
{
    [Theory]
    [InlineData(null, "")]
    [InlineData("Ada", "Ada")]
    public void TheIntroShowsEachStepTakesTheFieldsAndEndsInTheMenu(string _user, string _playerName)
    {
        // Null clears the variable, so the first case expects an empty saved name and the second
        // expects the variable's own value.
        Environment.SetEnvironmentVariable("GAME_USER", _user);
        Player.Start();
        Engine.Run(3.2f);
        Assert.Contains("[scene] Intro", Lines);
        DialogueScriptableObject.Sequence[] steps = GameObject.Find("IntroManager").GetComponent<TutorialIntroManager>().scriptable.sequences;
        Button next = GameObject.Find("Next").GetComponent<Button>();

        for (int i = 0; i < steps.Length; i++)
        {
            if (i > 0)
                Player.Tap("Next");
            // Each step keeps Next locked for a while: still locked at 0.7 s, open by 3.2 s after
            // the step starts.
            Engine.Run(0.7f);
            Assert.False(next.interactable);
            Engine.Run(2.5f);
            Assert.True(next.interactable);
            Assert.Contains($"Character: [{steps[i].sprite.name}]", Player.Look());
            Assert.Contains($"Dialogue: {steps[i].dialogue}", Player.Look());
            if (!steps[i].inputFieldPanel)
                continue;
            // Typing checks the fields' filtering: "M1a" loses its digit and "20x10" loses its
            // letter.
            Player.Type("Name", "M1a");
            Player.Type("Year", "20x10");
            Assert.Contains("NameText: Ma", Player.Look());
            Assert.Contains("YearText: 2010", Player.Look());
            // A tap on Next while the input fields are up leaves the same dialogue showing, as the
            // check one second later expects.
            Player.Tap("Next");
            Engine.Run(1);
            Assert.Contains($"Dialogue: {steps[i].dialogue}", Player.Look());
            Player.Type("Name", "x");
        }
        // One more tap after the last step ends the intro; the saved name still matches GAME_USER,
        // not the typed text.
        Player.Tap("Next");

        Assert.False(next.interactable);
        Assert.True(Saved.IntroIsCompleted);
        Assert.Equal(_playerName, Saved.PlayerName);
        Engine.Run(1);
        Assert.Equal("GameMenu", SceneManager.GetActiveScene().name);
        Assert.Empty(Errors);
        // A fresh start must read the completion flag back from the save.
        Player.Start();
        Assert.True(Saved.IntroIsCompleted);
    }

    [Fact]
    public void AnEmptyIntroLogsAnErrorAndIsNotCompleted()
    {
        Player.Start();
        DialogueScriptableObject empty = ScriptableObject.CreateInstance<DialogueScriptableObject>();
        empty.sequences = new DialogueScriptableObject.Sequence[0];
        // The scene built here holds only a manager pointing at the empty asset.
        Load("EmptyIntro", () => new GameObject("IntroManager").AddComponent<TutorialIntroManager>().scriptable = empty);
        Engine.Run(1);

        Assert.Equal(new[] { "[error] TutorialIntroManager scriptable is empty, please fix it" }, Errors);
        Assert.False(Saved.IntroIsCompleted);
    }
}
