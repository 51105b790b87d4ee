/*
 * Drives the closing summary panel that the player can screenshot and share. OpenPanel fills in
 * the player's name and total score and shows the panel, and the next button loads the game menu.
 * ShareManager calls MoveText before capturing and PlayScreenshotEffect afterwards, whose white
 * flash covers the switch back through ResetText, so the capture has centred text and no next
 * button.
 */
using System.Collections;
using Package;
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation.ServerPattern;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using EasyMobile;

public class ScreenshotQuizManager : BaseMonoBehaviour
{

    [System.Serializable]
    public class Repo
    {
        public Button nextBtn;

        public Text content;

        public CanvasGroup myCanvasGroup;

        public CanvasGroup whiteImage;
    }

    public Repo repo;

    protected override void PreInitialization()
    {
        base.PreInitialization();

        // The panel stays hidden until OpenPanel shows it.
        UtilitiesUI.ObjectDeactivation(repo.myCanvasGroup, 0, 0);
    }

    protected override void Initialization()
    {
        base.Initialization();

        repo.nextBtn.onClick.AddListener(delegate
        {
            // Loading the menu is deferred 0.1 s after the click.
            UtilitiesGen.CallMethod(.1f, LoadNextScene);
        });
    }

    protected override void AddEvents()
    {
        base.AddEvents();

        EventManager.ServerPattern.AddEvent(ScreenshotQuizTopics.OpenPanel, TopicType.Event, false);
        EventManager.ServerPattern.AddEvent(ScreenshotQuizTopics.MoveText, TopicType.Event, false);
        EventManager.ServerPattern.AddEvent(ScreenshotQuizTopics.ResetText, TopicType.Event, false);
        EventManager.ServerPattern.AddEvent<Coroutine>(ScreenshotQuizTopics.PlayScreenshotEffect, TopicType.Function, false);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.ServerPattern.AddListener(ScreenshotQuizTopics.OpenPanel, OpenPanel);
        EventManager.ServerPattern.AddListener(ScreenshotQuizTopics.MoveText, MoveText);
        EventManager.ServerPattern.AddListener(ScreenshotQuizTopics.ResetText, ResetText);
        EventManager.ServerPattern.AddListener<Coroutine>(ScreenshotQuizTopics.PlayScreenshotEffect, delegate
        {
            return StartCoroutine(PlayScreenshotEffectCO());
        });
    }

    /// <summary>
    /// Capture layout: the text is centred and the next button is hidden so it does not appear in
    /// the screenshot.
    /// </summary>
    void MoveText()
    {
        repo.content.alignment = TextAnchor.MiddleCenter;
        repo.nextBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Normal layout: the text goes back to the top and the next button is shown again.
    /// </summary>
    void ResetText()
    {
        repo.content.alignment = TextAnchor.UpperCenter;
        repo.nextBtn.gameObject.SetActive(true);
    }

    void OpenPanel()
    {
        // Holds the scores of all levels; entries of -1 are skipped, so [120, -1, 80] sums to 200.
        int[] numbers = EventManager.ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).ScoreLevels;

        int sum = 0;

        for (int i = 0; i < numbers.Length; i ++)
        {
            if (numbers[i] == -1)
                continue;

            sum += numbers[i];
        }

        // The panel's own text serves as the template: $NAME is replaced by the player name and
        // the total is appended at the end.
        string text = repo.content.text;

        text = text.Replace("$NAME", EventManager.ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).PlayerName);

        text += sum;

        repo.content.text = text;

        UtilitiesUI.Activate(repo.myCanvasGroup, .2f, false, 0, -100);

        UtilitiesGen.CallMethod(.2f, delegate
        {
            // After the panel appears, game services are initialised only when the device has a
            // network connection and they are not already initialised.
            if (Application.internetReachability == NetworkReachability.NotReachable || GameServices.IsInitialized())
                return;

            GameServices.Init();
        });
    }

    Coroutine PlayScreenshotEffect()
    {
        return StartCoroutine(PlayScreenshotEffectCO());
    }

    IEnumerator PlayScreenshotEffectCO()
    {
        EventManager.ServerPattern.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.Screenshot);

        // The flash covers the panel before ResetText restores the normal layout, then fades out
        // over 0.2 s.
        yield return UtilitiesUI.Activate(repo.whiteImage, .1f, false, 0, -100);

        ResetText();

        yield return UtilitiesUI.ObjectDeactivation(repo.whiteImage, 0, .2f);
    }

    void LoadNextScene()
    {
        UtilitiesGen.LoadScene(SceneName.GameMenu, .3f, repo.nextBtn, LoadSceneMode.Single, null, null);
    }
}
