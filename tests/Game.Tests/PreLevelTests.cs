/*
 * Plays the PreLevel briefing for level 3 with a saved player name, stepping through each panel of
 * that level's database entry. No dialogue line shows before the first panel appears. After each
 * tap, the character's opacity shows whether the speaker carried over. Each panel's visible lines
 * are compared in full: information panels against a fixed particle card, and dialogue panels
 * against the character sprite and the dialogue with the name put in for $NAME. A final tap must
 * load the Game scene without errors.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PreLevelTests : GameTest
{
    [Fact]
    public void TheBriefingShowsTheLevelsPanelsThenLoadsTheGame()
    {
        Player.Start();
        Saved.PlayerName = "Ada";
        Temporary.currentLevel = 3;
        SceneManager.LoadScene("PreLevel");
        PreLevelsDatabase.PreLevelClass[] panels = GameObject.Find("Briefing").GetComponent<PreLevelManager>().repo.database.levels[3].panels;
        CanvasGroup character = GameObject.Find("Character").GetComponent<CanvasGroup>();
        Engine.Run(0.4f);
        Assert.DoesNotContain(Player.Look(), _line => _line.StartsWith("Dialogue"));

        for (int i = 0; i < panels.Length; i++)
        {
            if (i > 0)
            {
                Player.Tap("Next");
                Engine.Run(0.1f);
                // The character stays fully opaque only when two dialogue panels in a row have the
                // same speaker; any change of speaker or panel type fades it out first.
                bool sameSpeaker = panels[i].panelType == AbstractPanelType.DialoguePanel && panels[i - 1].panelType == AbstractPanelType.DialoguePanel && panels[i].character == panels[i - 1].character;
                Assert.Equal(sameSpeaker, character.alpha == 1);
            }
            Engine.Run(1);
            if (panels[i].panelType == AbstractPanelType.InformationPanel)
                Assert.Equal(new[] { "ParticleName: Fumo", "ParticleImage: [Smoke]", "ParticleDescription: Il fumo di sigaretta è il peggior nemico dei polmoni. Stagli lontano!", "Next: [Next]" }, Player.Look());
            else
                Assert.Equal(new[] { $"Character: [{(panels[i].character == CharacterId.Max ? "MaxLungsFront" : panels[i].character)}]", "Dialogue: " + panels[i].dialogueContent.Replace("$NAME", "Ada"), "Next: [Next]" }, Player.Look());
        }
        Player.Tap("Next");
        Engine.Run(0.4f);

        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Empty(Errors);
    }
}
