using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Scene GameMenu: the map of the five levels, their scores, the particle tabs with their information
    /// panel, the leaderboard with its offline alert, and a link.
    /// </summary>
    public static void GameMenu()
    {
        GameObject managers = new GameObject("GameMenuManager");
        managers.AddComponent<GameMenuManager>();
        LevelStatusSpriteManager status = managers.AddComponent<LevelStatusSpriteManager>();
        status.unlocked = Build.Sprite("LevelUnlocked");
        status.locked = Build.Sprite("LevelLocked");

        GameObject canvas = Build.Ui("Canvas");
        string[] levelNames = { "Naso", "Bocca", "Gola", "Polmoni", "Cervello" };
        for (MapLevelName level = MapLevelName.Nose; level <= MapLevelName.Brain; level++)
        {
            Button button = Build.Button(level.ToString(), canvas.transform);
            // Levels take taps only once they are found unlocked.
            button.interactable = false;
            WithSound(button, AudioClipName.Button);
            button.gameObject.AddComponent<LevelInstanceManager>()
                .Set("level", level)
                .Set("repo", new LevelInstanceManager.Repo
                {
                    myButtons = new[] { button },
                    myImage = button.image,
                    nametext = Build.Text(level + "Name", button, levelNames[(int)level])
                });
        }
        managers.AddComponent<LevelsScoreManager>().Set("myText", Build.Text("Scores", canvas.transform));

        ParticleDatabase particles = Build.Data<ParticleDatabase>("ParticleDatabase");
        CanvasGroup info = Build.Group("InfoPanel", canvas.transform, 0);
        managers.AddComponent<ParticleInformationManager>().repo = new ParticleInformationManager.Repo
        {
            canvasGroup = info,
            particleName = Build.Text("InfoName", info),
            particleImage = Build.Image("InfoImage", info),
            particleDescription = Build.Text("InfoText", info),
            particlesDatabase = particles
        };
        Button close = Build.Button("CloseInfo", info);
        WithSound(close, AudioClipName.Button);
        close.gameObject.AddComponent<ManagePanel>().actions = new[]
        {
            new ManagePanel.ActionToDoClass { type = ManagePanel.ManagePanelType.Deactivate, fadeTime = 0.2f, canvasGroup = info }
        };

        GameObject tabs = Build.Ui("Tabs", canvas.transform);
        for (GameParticleName particle = GameParticleName.Pollen; particle < GameParticleName.None; particle++)
        {
            Button tab = Build.Button(particle.ToString(), tabs.transform);
            WithSound(tab, AudioClipName.Tap);
            GameParticleManager manager = tab.gameObject.AddComponent<GameParticleManager>();
            manager.particleName = particle;
            manager.repo = new GameParticleManager.Repo
            {
                myImage = tab.image,
                myText = Build.Text(particle + "Label", tab, particles.particles[(int)particle].particleName),
                myButton = tab,
                padlockSprite = Build.Sprite("Padlock")
            };
        }

        Button leaderboard = Build.Button("Leaderboard", canvas.transform);
        WithSound(leaderboard, AudioClipName.Button);
        leaderboard.gameObject.AddComponent<LeaderboardButton>();
        Button link = Build.Button("Website", canvas.transform);
        WithSound(link, AudioClipName.Button, false);
        OpenURL openURL = link.gameObject.AddComponent<OpenURL>();
        openURL.waitTime = 0.3f;
        openURL.URL = "www.salute.gov.it";

        GameObject blocker = Build.Image("Blocker", canvas.transform).gameObject;
        blocker.GetComponent<Image>().color = Color.clear;
        blocker.SetActive(false);
        managers.AddComponent<BlockRaycastPanelManager>().panel = blocker;

        CanvasGroup alert = Build.Group("OfflineAlert", canvas.transform, 0);
        alert.gameObject.AddComponent<Image>().sprite = Build.Sprite("OfflineAlert");
        Button back = Build.Button("Back", alert), settings = Build.Button("Settings", alert);
        WithSound(back, AudioClipName.Button);
        managers.AddComponent<LeaderboardCustomManager>().repo = new LeaderboardCustomManager.Repo
        {
            myCanvasGroup = alert,
            settingsBtn = settings,
            backBtn = back
        };
    }

    static void WithSound(Button _button, AudioClipName _clip, bool _overlappable = true) =>
        _button.gameObject.AddComponent<SoundButton>().Set("clip", _clip).Set("isOverlappable", _overlappable);
}
