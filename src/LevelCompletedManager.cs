/*
 * Collects end-of-level statistics and shows them on a results panel. Other code reports changes
 * through the four counter topics, and each listener adds the reported value to its counter.
 * OpenPanel writes the counters, particle names and current score into the texts, locks the pause
 * button and shows the panel. The next button stores the score in the temporary player data and
 * loads the quiz scene.
 */
using Package.CustomLibrary;
using Package.EventManager.Implementation.ServerPattern;
using UnityEngine;
using UnityEngine.UI;
using static Package.CustomLibrary.UtilitiesGen;

public class LevelCompletedManager : BaseMonoBehaviour {
    #region CORE
    public Repo repo;
    /// <summary>
    /// Each counter is the running sum of the values sent on its topic; a sender passing a negative
    /// value lowers it.
    /// </summary>
    int successBadParticleCounter;
    int failBadParticleCounter;
    int failGoodParticleCounter;
    int continueCounter;


    #region INITIALIZATION/FINALIZATION
    protected override void PreInitialization() {
        base.PreInitialization();
        // Only the alpha is set here; the canvas group's interactivity is left as it is.
        repo.myCanvasGroup.alpha = 0;
    }
    #endregion


    #region EVENTS
    protected override void AddEvents() {
        base.AddEvents();
        Package.EventManager.ServerPattern.AddEvent(LevelCompletedTopics.OpenPanel, TopicType.Event);
        Package.EventManager.ServerPattern.AddEvent<int>(LevelCompletedTopics.SetSuccessBadParticleCounter, TopicType.Event);
        Package.EventManager.ServerPattern.AddEvent<int>(LevelCompletedTopics.SetFailBadParticleCounter, TopicType.Event);
        Package.EventManager.ServerPattern.AddEvent<int>(LevelCompletedTopics.SetFailGoodParticleCounter, TopicType.Event);
        Package.EventManager.ServerPattern.AddEvent<int>(LevelCompletedTopics.SetContinueCounter, TopicType.Event);
    }

    protected override void AddListeners() {
        base.AddListeners();
        Package.EventManager.ServerPattern.AddListener(LevelCompletedTopics.OpenPanel, OpenPanel);
        // The listeners add rather than assign, so repeated reports accumulate over the level.
        Package.EventManager.ServerPattern.AddListener<int>(LevelCompletedTopics.SetSuccessBadParticleCounter, (int _value) => { successBadParticleCounter += _value; });
        Package.EventManager.ServerPattern.AddListener<int>(LevelCompletedTopics.SetFailBadParticleCounter, (int _value) => { failBadParticleCounter += _value; });
        Package.EventManager.ServerPattern.AddListener<int>(LevelCompletedTopics.SetFailGoodParticleCounter, (int _value) => { failGoodParticleCounter += _value; });
        Package.EventManager.ServerPattern.AddListener<int>(LevelCompletedTopics.SetContinueCounter, (int _value) => { continueCounter += _value; });

    }
    #endregion
    #endregion


    #region UNITY METHODS
    private void Start() {
        repo.nextBtn.onClick.AddListener(() => {
            // The score is copied into the temporary data before the scene load, so the quiz scene
            // can read it.
            Package.EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).gameSceneScore = Package.EventManager.ServerPattern.Invoke<int>(ScoreTopics.GetScore);
            
            // The 0.1-second delay comes before the quiz scene is loaded; the button is also
            // passed to the loader.
            CallMethod(.1f, () => UtilitiesGen.LoadScene(SceneName.Quiz, btn: repo.nextBtn));
        });
    }
    #endregion


    #region CUSTOM METHODS
    void SetEndGameData() {
        // The first line replaces dataText, so opening the panel again rewrites the whole text
        // instead of appending it a second time.
        repo.dataText.text = Package.CustomLibrary.UtilitiesGen.BuildString(Package.EventManager.ServerPattern.Invoke<string>(AllParticlesTopics.GetCurrentBadParticleName), ": ", successBadParticleCounter, "\n");
        repo.dataText.text += Package.CustomLibrary.UtilitiesGen.BuildString(Package.EventManager.ServerPattern.Invoke<string>(AllParticlesTopics.GetCurrentBadParticleName), " passato: ", failBadParticleCounter, "\n");
        repo.dataText.text += Package.CustomLibrary.UtilitiesGen.BuildString(Package.EventManager.ServerPattern.Invoke<string>(AllParticlesTopics.GetCurrentGoodParticleName), ": ", failGoodParticleCounter, "\n");
        // The continue counter line is last and has no trailing newline.
        repo.dataText.text += Package.CustomLibrary.UtilitiesGen.BuildString("Continua: ", continueCounter);
        // The score is read at the moment the panel opens, so points gained or lost later are not
        // shown.
        repo.scoreText.text = Package.CustomLibrary.UtilitiesGen.BuildString("Punteggio: ", Package.EventManager.ServerPattern.Invoke<int>(ScoreTopics.GetScore));
    }

    void OpenPanel() {
        // The texts are filled before the panel is activated, so it never shows old values.
        SetEndGameData();
        Package.EventManager.ServerPattern.Invoke<bool>(PauseTopics.SetPauseButtonInteraction, false);        
        Package.CustomLibrary.UtilitiesUI.Activate(repo.myCanvasGroup);
    }
    #endregion


    #region CUSTOM CLASSES
    [System.Serializable]
    public class Repo {
        public CanvasGroup myCanvasGroup;
        public Text dataText, scoreText;
        public Button nextBtn;
    }
    #endregion
}
