/*
 * Starts a game round: the game canvas is hidden at first, then faded in, after which the
 * countdown and particle spawning start. On level 0 the start is handed to the pre-game tutorial
 * sequence; on other levels it begins directly. The StartGame topic lets other code start the
 * round later with the same wait time. Gameplay music is switched on in every case.
 */
using System.Collections;
using Package.EventManager.Implementation.ServerPattern;
using UnityEngine;
using static Package.CustomLibrary.UtilitiesUI;

public class GameManager : BaseMonoBehaviour {
    #region CORE
    public float startWaitTime;
    public Repo repo;
    #endregion


    #region INITALIZAITON/FINALIZATION
    protected override void PreInitialization() {
        base.PreInitialization();
        Package.CustomLibrary.UtilitiesUI.ObjectDeactivation(repo.gameCanvasGroup, 0, 0);
    }
    #endregion


    #region EVENTS
    protected override void AddEvents() {
        base.AddEvents();
        Package.EventManager.ServerPattern.AddEvent(GameManagerTopics.StartGame, TopicType.Event);
    }

    protected override void AddListeners() {
        base.AddListeners();
        // The listener always uses the inspector's startWaitTime; no delay can be passed through
        // the event.
        Package.EventManager.ServerPattern.AddListener(GameManagerTopics.StartGame, () => StartGame(startWaitTime));
    }
    #endregion
    

    #region UNITY METHODS
    void Start() {
        // Level 0 does not start the game here; it runs the tutorial sequence instead.
        if (Package.EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel == 0)
            Package.EventManager.ServerPattern.Invoke(PreGameTutorialTopics.StartSequence);
        else
            StartGame(startWaitTime);
        Package.EventManager.ServerPattern.Invoke<Coroutine, AudioClipName>(SoundManagerTopics.SwitchMusic, AudioClipName.Gameplay);
    }
    #endregion


    #region CUSTOM METHODS
    void StartGame(float _seconds) {
        StartCoroutine(StartGameCO(_seconds));
    }

    IEnumerator StartGameCO(float _seconds) {
        // A real-time wait is used so the delay still runs when the time scale is changed, and it
        // is skipped entirely when the wait time is about zero.
        if (!Mathf.Approximately(0, _seconds))
            yield return new WaitForSecondsRealtime(_seconds);

        yield return Activate(repo.gameCanvasGroup, .3f);
        // The countdown is started before spawning, after the canvas has finished fading in.
        Package.EventManager.ServerPattern.Invoke(CountdownTopics.Start);
        Package.EventManager.ServerPattern.Invoke(SpawnGeneratorTopics.StartSpawn);
    }
    #endregion


    #region CUSTOM CLASSES
    [System.Serializable] public class Repo {
        public CanvasGroup gameCanvasGroup;
    }
    #endregion
}
