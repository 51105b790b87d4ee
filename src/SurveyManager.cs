/*
 * Runs the survey screen. After a short delay, the first panel writes a question addressed to the
 * player by name, and the yes and no buttons fade in. Yes opens the survey link for the current
 * level. When the app is then paused, the first panel is deactivated; on resume, the second panel
 * is shown and the survey bonus is granted once per level. No and next both load the game menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Package.CustomLibrary;
using UnityEngine.Events;
using System.Collections;
using UnityEngine.UI;
using Package.EventManager;
using Package.EventManager.Implementation.ServerPattern;

public class SurveyManager : BaseMonoBehaviour
{
    #region Classes

    [System.Serializable]
    public class Repo
    {
        public Text firstText;
        public Button yesBtn;
        public Button noBtn;

        public CanvasGroup firstCanvasGroup;
        public CanvasGroup buttonsCanvasGroup;

        public Text secondText;

        public CanvasGroup secondCanvasGroup;
        public Button nextBtn;
    }

    #endregion

    #region Public Variables

    /// <summary>
    /// Survay links
    /// </summary>
    [TextArea]
    public string[] URL;

    /// <summary>
    /// Repository reference
    /// </summary>
    public Repo repo;

    #endregion

    #region Private Variables

    /// <summary>
    /// Check if you opened the link
    /// </summary>
    private bool linkWasOpened;
    /// <summary>
    /// Set when the second phase starts, so later pause and resume cycles do nothing.
    /// </summary>
    private bool justOnce;
    private const int SURVEY_SCORE = 300;

    #endregion

    #region Methods

    protected override void Initialization()
    {
        base.Initialization();

        linkWasOpened = false;
        // The buttons start hidden with zero fade time, and Start fades them in once the question
        // text routine finishes.
        repo.buttonsCanvasGroup.ObjectDeactivation(0f, 0f);

        repo.yesBtn.onClick.AddListener(delegate { Yes(); });   // Enable the link navigation
        repo.noBtn.onClick.AddListener(delegate { ChangeScene(); });   // Return to the main menu
        repo.nextBtn.onClick.AddListener(delegate { ChangeScene(); });   // Return to the main menu
    }

    private IEnumerator Start()
    {
        // A realtime wait, so this delay ignores Time.timeScale.
        yield return new WaitForSecondsRealtime(0.55f);

        // Open first panel
        yield return repo.firstText.WriteTextInTypewriterStyle($"{ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).PlayerName}, avresti voglia di aiutarmi con una mia ricerca? Se ci lasci una mail parteciperai ad un concorso per vincere due biglietti per un concerto!");
        yield return repo.buttonsCanvasGroup.Activate(0.2f);
    }

    private void OnApplicationPause(bool _value)
    {
        // Pauses that happen before Yes is pressed are ignored.
        if (!linkWasOpened || justOnce)
        {
            return;
        }

        if (_value)
        {
            repo.firstCanvasGroup.ObjectDeactivation(0f, 0f);
        }
        else
        {
            repo.secondCanvasGroup.Activate(0f);
            StartCoroutine(StartSecondPhasePanelCO());
        }
    }

    private IEnumerator StartSecondPhasePanelCO()
    {
        justOnce = true;
        // Surveys are indexed from currentLevel - 1, while ScoreLevels uses currentLevel itself:
        // at level 1, SurveysCompleted[0] is checked and ScoreLevels[1] gains 300.
        if (!ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).SurveysCompleted[ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel - 1])
        {
            ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).SurveysCompleted[ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel - 1] = true;
            ServerPattern.Invoke(PlayerDataTopics.SaveData);

            // The array is cloned, changed and assigned back, so the property receives a new array
            // instead of an edit to the existing one.
            var temp_scoreLevels = ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).ScoreLevels.DeepClone();
            temp_scoreLevels[ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel] += SURVEY_SCORE;
            ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).ScoreLevels = temp_scoreLevels;
        }

        yield return new WaitForSeconds(0.75f);
        yield return repo.secondText.WriteTextInTypewriterStyle($"Grazie mille per il tuo aiuto, ti sono stati assegnati {SURVEY_SCORE} punti!");
    }

    private void ChangeScene()
    {
        // All three buttons are disabled first, so further taps cannot start a second scene load.
        repo.noBtn.interactable = false;
        repo.yesBtn.interactable = false;
        repo.nextBtn.interactable = false;

        UtilitiesGen.LoadScene(SceneName.GameMenu);
    }

    private void Yes()
    {
        linkWasOpened = true;
        // URL needs at least currentLevel entries; level 1 opens URL[0].
        Application.OpenURL(URL[ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel - 1]);
    }

    #endregion
}
