/*
 * Drives the in-game pause panel and owns the pause flag that other objects poll through the
 * GetIsPausedValue function topic. Pause opens the panel and hides the pause button. Resume fades
 * the panel out over 0.2 seconds before flipping the flag. Restart and back lock the panel buttons
 * and load a scene after 0.3 seconds. The SetPause event writes the flag directly, and
 * SetPauseButtonInteraction sets whether the pause button is interactable.
 */
using System;
using System.Collections;
using Package.CustomLibrary;
using Package.EventManager.Implementation.ServerPattern;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// <para>
/// Contain functionalities for the pause panel of the game
/// </para>
/// </summary>

public class PauseManager : BaseMonoBehaviour
{
    #region Serialized Fields

    [Serializable]
    public class Repo
    {
        public Button            pauseBtn;
        public CanvasGroup       pausePanelCanvasGroup;
        public Button            resumeBtn;
        public Button            restartBtn;
        public Button            backBtn;
    }
    
    /// <summary>
    /// The pause and resume buttons toggle this value rather than set it, so their presses must
    /// alternate; SetPause writes it directly.
    /// </summary>
    [NotEditableOnInspector]
    [SerializeField] private bool          isPaused;
    public Repo                           repo;
    
    #endregion Serialized Fields

    #region Lifecycle Methods

    protected override void PreInitialization()
    {
        base.PreInitialization();
        // The panel starts fully transparent.
        repo.pausePanelCanvasGroup.alpha = 0;
        repo.pauseBtn.onClick.AddListener
        (
            () =>
            {
                UtilitiesUI.Activate(repo.pausePanelCanvasGroup, 0, false, 0);
                // Enables the panel's three buttons once the panel is shown.
                ManageButtonsInteraction(true);
                repo.pauseBtn.gameObject.SetActive(false);
                isPaused = !isPaused;
            }
        );
        // Runs as a coroutine, so the flag flips only after the panel fade finishes and the game
        // stays paused during it.
        repo.resumeBtn.onClick.AddListener(() => StartCoroutine(ResumeCO()));
        repo.restartBtn.onClick.AddListener
        (
            () =>
            {
                // The panel buttons are disabled before the delayed load, so they take no further
                // clicks during the 0.3 seconds.
                ManageButtonsInteraction(false);
                UtilitiesGen.LoadScene(SceneName.Game, 0.3f, repo.restartBtn);
            }
        );
        repo.backBtn.onClick.AddListener
        (
            () =>
            {
                ManageButtonsInteraction(false);
                UtilitiesGen.LoadScene(SceneName.GameMenu, 0.3f, repo.backBtn);
            }
        );
    }

    protected override void AddEvents()
    {
        base.AddEvents();
        EventManager.ServerPattern.AddEvent<bool>(PauseTopics.GetIsPausedValue, TopicType.Function);
        EventManager.ServerPattern.AddEvent<bool>(PauseTopics.SetPause, TopicType.Event);
        EventManager.ServerPattern.AddEvent<bool>(PauseTopics.SetPauseButtonInteraction, TopicType.Event);
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        // Read on each call, so pollers see the current value.
        EventManager.ServerPattern.AddListener<bool>(PauseTopics.GetIsPausedValue, () => isPaused);
        EventManager.ServerPattern.AddListener<bool>(PauseTopics.SetPause, _value => isPaused                        = _value);
        EventManager.ServerPattern.AddListener<bool>(PauseTopics.SetPauseButtonInteraction, _value => repo.pauseBtn.interactable = _value);
    }

    #endregion Lifecycle Methods

    #region Private Methods

    private IEnumerator ResumeCO()
    {
        // Waits for the 0.2-second fade before unpausing.
        yield return UtilitiesUI.ObjectDeactivation(repo.pausePanelCanvasGroup, 0, 0.2f);
        isPaused = !isPaused;
        repo.pauseBtn.gameObject.SetActive(true);
    }

    private void ManageButtonsInteraction(bool _value)
    {
        repo.resumeBtn.interactable  = _value;
        repo.restartBtn.interactable = _value;
        repo.backBtn.interactable    = _value;
    }

    #endregion Private Methods
}
