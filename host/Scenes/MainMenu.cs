using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Scene 0: the black panel, the splash with its moving logo, and the managers that live across scenes.
    /// </summary>
    public static void MainMenu()
    {
        GameObject persistent = new GameObject("PersistentManagers");
        persistent.AddComponent<DoNotDestroy>();
        PermanentData permanentData = new PermanentData()
            .Set("scoreLevels", new[] { -1, -1, -1, -1, -1 })
            .Set("lastLevelUnlocked", 0)
            .Set("playerName", string.Empty);
        persistent.AddComponent<PlayerData>().gameData = new GameData { permanentData = permanentData };
        persistent.AddComponent<ManagerSaveVersion>();
        SoundRepo soundRepo = persistent.AddComponent<SoundRepo>();
        soundRepo.music = Sound(persistent, "Music", AudioClipName.Gameplay, AudioClipName.IntroMenu, AudioClipName.Quiz);
        soundRepo.music.source.loop = true;
        // The Inspector's clip, played on awake: the menu music.
        soundRepo.music.source.clip = soundRepo.music.clips[1];
        soundRepo.music.source.Play();
        soundRepo.effect = Sound(persistent, "Effect", AudioClipName.Screenshot, AudioClipName.Button,
            AudioClipName.CorrectAnswer, AudioClipName.Tap, AudioClipName.Time, AudioClipName.WrongAnswer);
        persistent.AddComponent<SoundManager>();
        persistent.AddComponent<DoctorsManager>().database = Build.Data<DoctorsDatabase>("DoctorsDatabase");
        persistent.AddComponent<MaxManager>().database = Build.Data<MaxDatabase>("MaxDatabase");

        CanvasGroup splash = Build.Group("Splash");
        Build.Image("SplashBackground", splash, "Splash");
        splash.gameObject.AddComponent<SplashManager>().myCanvasGroup = splash;
        Build.Image("Logo", splash, "Logo").gameObject.AddComponent<SinWaveMover>().GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 600);
        new GameObject("MainMenuManager").AddComponent<MainMenuManager>();

        CanvasGroup blackPanel = Build.Group("BlackPanel");
        Build.Image("Black", blackPanel).color = Color.black;
        blackPanel.gameObject.AddComponent<SwitchSceneFadeManager>().myCanvasGroup = blackPanel;
    }

    /// <summary>
    /// A source on its own child object and one placeholder clip per name.
    /// </summary>
    static SoundRepo.SoundClass Sound(GameObject _parent, string _name, params AudioClipName[] _clips)
    {
        GameObject sourceObject = new GameObject(_name);
        sourceObject.transform.SetParent(_parent.transform, false);
        return new SoundRepo.SoundClass
        {
            source = sourceObject.AddComponent<AudioSource>(),
            clips = System.Array.ConvertAll(_clips, _clip => Build.Clip(_clip.ToString()))
        };
    }
}
