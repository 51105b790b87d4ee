/*
 * Runs the game-over panel: opening it pauses the game and locks the pause button, and its buttons
 * let the player continue or leave. Continuing charges 100 points, logs the continue, restores HP,
 * hides the panel and undoes the pause, in that order. Exiting asks for confirmation by swapping
 * the main buttons' canvas group for a confirm group; "no" swaps them back and "yes" loads the
 * menu scene.
 */
using System.Collections;
using Package.CustomLibrary;
using Package.EventManager.Implementation.ServerPattern;
using UnityEngine;
using UnityEngine.UI;
using static Package.CustomLibrary.UtilitiesUI;

public class GameOverManager : BaseMonoBehaviour {
    #region CORE
    public Repo repo;


    #region EVENTS
    protected override void AddEvents() {
        base.AddEvents();
        Package.EventManager.ServerPattern.AddEvent(GameOverTopics.OpenPanel, TopicType.Event);
    }

    protected override void AddListeners() {
        base.AddListeners();
        // The listener runs the panel coroutine from this component, so the fade depends on this
        // object staying active.
        Package.EventManager.ServerPattern.AddListener(GameOverTopics.OpenPanel, () => { StartCoroutine(OpenPanelCO()); });
    }
    #endregion


    #region INITIALIZATION/FINALIZATION
    protected override void Initialization() {
        base.Initialization();
        repo.continueBtn.onClick.AddListener(() => StartCoroutine(ContinueCO()));
        repo.exitBtn.onClick.AddListener(()=> StartCoroutine(ShowConfirmCO()));
        repo.noBtn.onClick.AddListener(()=> StartCoroutine(HideConfirmCO()));
        // Continue and exit are disabled before the scene load so they cannot be clicked while the
        // menu loads.
        repo.yesBtn.onClick.AddListener(()=> {
            repo.continueBtn.interactable = false;
            repo.exitBtn.interactable = false;
            UtilitiesGen.LoadScene(SceneName.GameMenu);
        });
    }
    #endregion
    #endregion


    #region CUSTOM METHODS
    IEnumerator OpenPanelCO() {
        // Pause is set before the panel fades in, so gameplay stops as soon as the topic fires.
        Package.EventManager.ServerPattern.Invoke<bool>(PauseTopics.SetPause, true);
        Package.EventManager.ServerPattern.Invoke<bool>(PauseTopics.SetPauseButtonInteraction, false);
        yield return Activate(repo.panelCanvasGroup, .2f);
    }

    IEnumerator ContinueCO() {
        // The counter receives -100 because its listener adds the value it is given.
        Package.EventManager.ServerPattern.Invoke<int>(LevelCompletedTopics.SetContinueCounter, -100);
        Package.EventManager.ServerPattern.Invoke<int>(ScoreTopics.Decrease, 100);
        // HP is restored before the panel hides, so play resumes with full HP.
        Package.EventManager.ServerPattern.Invoke(HpTopics.ResetHp);
        yield return ObjectDeactivation(repo.panelCanvasGroup, 0, .2f);
        // Unpausing waits until the panel has finished fading out.
        Package.EventManager.ServerPattern.Invoke<bool>(PauseTopics.SetPause, false);
        Package.EventManager.ServerPattern.Invoke<bool>(PauseTopics.SetPauseButtonInteraction, true);
    }

    IEnumerator ShowConfirmCO() {
        // Each swap hides one group before the other appears, so the two groups are never shown
        // together.
        yield return ObjectDeactivation(repo.buttonsCanvasGroup, 0, .2f);
        yield return Activate(repo.confirmCanvasGroup, .2f);
    }

    IEnumerator HideConfirmCO() {
        yield return ObjectDeactivation(repo.confirmCanvasGroup, 0, .2f);
        yield return Activate(repo.buttonsCanvasGroup, .2f);
    }
    #endregion


    #region CUSTOM CLASSES
    [System.Serializable]
    public class Repo {
        public CanvasGroup panelCanvasGroup;
        public CanvasGroup buttonsCanvasGroup;
        public CanvasGroup confirmCanvasGroup;
        public Button continueBtn;
        public Button exitBtn;
        public Button yesBtn;
        public Button noBtn;
    }
    #endregion
}
