using System.Collections;
using UnityEngine;
using Package;
using UnityEngine.UI;

/// <summary>
/// Shows the current level's tutorial panels one by one, then fires GameManagerTopics.StartGame
/// after the last panel closes.
/// </summary>
public class PreGameTutorialManager : BaseMonoBehaviour
{
    #region Fields
    [System.Serializable]
    public class Repo
    {
        public PreGameTutorialDatabase database;

        public Image tutorialImage;
        public Text tutorialText;

        public CanvasGroup canvasGroup;

        public Button nextBtn;

        public CanvasGroup tutorialImageCanvasGroup;
        public CanvasGroup tutorialTextCanvasGroup;
    }
    public Repo repo;

    /// <summary>
    /// Index of the panel on screen; it only goes up, so the sequence runs once per scene.
    /// </summary>
    private int counter;
    #endregion
    protected override void PreInitialization()
    {
        base.PreInitialization();

        if (repo.database == null || repo.tutorialImage == null || repo.tutorialText == null || repo.canvasGroup == null || repo.nextBtn == null || repo.tutorialImageCanvasGroup == null || repo.tutorialTextCanvasGroup == null)
        {
            Debug.LogError("Repo of " + GetType().Name + " has any empyt public reference\n");
            return;
        }

        // Hides the whole tutorial at load so nothing shows until StartSequence is raised.
        CustomLibrary.UtilitiesUI.ObjectDeactivation(repo.canvasGroup, 0f, 0f);

        // The counter is bumped before the coroutine runs, so the coroutine sees the index of the
        // panel to show next.
        repo.nextBtn.onClick.AddListener(delegate { counter++; NextButtonListener(); });
    }

    protected override void AddEvents()
    {
        base.AddEvents();

        EventManager.ServerPattern.AddEvent(PreGameTutorialTopics.StartSequence, TopicType.Event);
    }
    protected override void AddListeners()
    {
        base.AddListeners();
        EventManager.ServerPattern.AddListener(PreGameTutorialTopics.StartSequence, StartSequence);
    }

    private void StartSequence()
    {
        // Expects the level to have at least one panel; an empty panels array throws here.
        repo.tutorialImage.sprite = repo.database.levels[EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel].panels[counter].sprite;
        repo.tutorialText.text = repo.database.levels[EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel].panels[counter].description;

        CustomLibrary.UtilitiesUI.Activate(repo.canvasGroup, 0.2f);
    }


    private void NextButtonListener()
    {
        StartCoroutine(NextButtonListenerCO());
    }
    private IEnumerator NextButtonListenerCO()
    {
        // Disabled while fading so quick taps cannot skip panels; it is never re-enabled after the
        // last panel.
        repo.nextBtn.interactable = false;
        // Once counter reaches panels.Length there is nothing more to show, e.g. 3 panels end on
        // the third tap.
        if(counter >= repo.database.levels[EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel].panels.Length)
        {
            //End sequence
            yield return CustomLibrary.UtilitiesUI.ObjectDeactivation(repo.canvasGroup, 0f, 0.2f);
            EventManager.ServerPattern.Invoke(GameManagerTopics.StartGame);
        }
        else
        {
            // Fades out both image and text together before the swap, so the new content never
            // appears half-visible.
            yield return CustomLibrary.UtilitiesGen.WaitAllCoroutines(CustomLibrary.UtilitiesUI.ObjectDeactivation(repo.tutorialImageCanvasGroup, 0f, 0.2f),
                CustomLibrary.UtilitiesUI.ObjectDeactivation(repo.tutorialTextCanvasGroup, 0f, 0.2f));

            repo.tutorialImage.sprite = repo.database.levels[EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel].panels[counter].sprite;
            repo.tutorialText.text = repo.database.levels[EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel].panels[counter].description;


            yield return CustomLibrary.UtilitiesGen.WaitAllCoroutines(CustomLibrary.UtilitiesUI.Activate(repo.tutorialImageCanvasGroup, 0.2f),
                CustomLibrary.UtilitiesUI.Activate(repo.tutorialTextCanvasGroup, 0.2f));
            repo.nextBtn.interactable = true;
        }
    }
}
