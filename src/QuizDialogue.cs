/*
 * Runs the dialogue panel before and after the quiz. At start it types an intro text, and its
 * button fades the panel, yields on showing the quiz panel, then starts the countdown. When
 * OpenPanelOnEndQuiz fires, it shows the database message matching the correct-answer count plus
 * the quiz score. Its button then shows a level summary that adds the game-scene score to the quiz
 * score, flags a new record, saves the best score, unlocks the next level and rewires the button
 * to a survey, the screenshot quiz or the game menu. Player data is fetched through the event
 * manager on each access.
 */
using System;
using System.Collections;
using Package.CustomLibrary;
using Package.EventManager.Implementation.ServerPattern;
using UnityEngine;
using UnityEngine.UI;

public class QuizDialogue : BaseMonoBehaviour
{
    [SerializeField] private Button myButton;
    [SerializeField] private CanvasGroup myCanvasGroup;
    [SerializeField] private CanvasGroup textCanvasGroup;
    [SerializeField] private Text myText;
    [SerializeField] private CorrectAnswersSylabexDatabase database;
    /// <summary>
    /// Ten words indexed directly by currentLevel, so only level values 0 to 9 have a word.
    /// </summary>
    private readonly string[] numberWords = { "primo", "secondo", "terzo", "quarto", "quinto", "sesto", "settimo", "ottavo", "nono", "decimo" };

    protected override void AddEvents()
    {
        base.AddEvents();
        EventManager.ServerPattern.AddEvent(QuizDialogueTopics.OpenPanelOnEndQuiz, TopicType.Event, false);
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        EventManager.ServerPattern.AddListener(QuizDialogueTopics.OpenPanelOnEndQuiz, new CustomDelegate(() =>
        StartCoroutine(OpenPanelOnEndQuizCO())));
    }

    protected override void Initialization()
    {
        base.Initialization();
        // If either reference is missing, the method returns before the panel is activated and
        // before the button gets its start listener.
        if (myButton == null || myCanvasGroup == null)
        {
            Debug.LogError($"{GetType().Name} has an empty reference\n");
            return;
        }
        UtilitiesUI.Activate(myCanvasGroup, 0, false, 0, -100);
        myButton.onClick.AddListener(() => StartCoroutine(StartQuizTimeCO()));
    }

    private IEnumerator Start()
    {
        yield return new WaitForSecondsRealtime(.55f);
        yield return UtilitiesUI.WriteTextInTypewriterStyle(this.myText, 
            "Ottimo risultato!\nVediamo se conosci bene il nostro nemico!", 0.008f, true);
    }

    private IEnumerator StartQuizTimeCO()
    {
        yield return UtilitiesUI.ObjectDeactivation(myCanvasGroup, 0, 0.3f);
        // The countdown starts only after the quiz panel's show coroutine has completed, so the
        // timer does not run while the panel is still appearing.
        yield return EventManager.ServerPattern.Invoke<Coroutine>(QuizTopics.ShowPanel);
        EventManager.ServerPattern.Invoke(QuizCountdownTopics.StartCountdown);
    }

    private IEnumerator OpenPanelOnEndQuizCO() {
        // Disabling the button and removing all listeners stops the start-quiz listener from
        // Initialization from firing again; the new listeners play the click sound and move to
        // ChangeDialogue.
        myButton.interactable = false;
        myText.text = String.Empty;
        myButton.onClick.RemoveAllListeners();
        myButton.onClick.AddListener(() => EventManager.ServerPattern.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.Button));
        myButton.onClick.AddListener(ChangeDialogue);
        yield return EventManager.ServerPattern.Invoke<Coroutine>(QuizTopics.HidePanel);
        // Array.Find returns the first database entry whose correctAnswers equals the current
        // correct-answer count: with 3 correct answers, it picks the entry set to 3.
        string text =
            Array.Find(database.sylabexAnswers, dialogue => dialogue.correctAnswers == EventManager.ServerPattern
                .Invoke<int>(QuizTopics.GetCorrectAnswers)).dialouge
            + UtilitiesGen.BuildString("\nIl tuo punteggio: ",EventManager.ServerPattern
                .Invoke<int>(QuizTopics.GetQuizScore));
            
        UtilitiesUI.Activate(myCanvasGroup, 0.3f, false, 0, -100);
        yield return new WaitForSeconds(0.2f);
        yield return UtilitiesUI.WriteTextInTypewriterStyle(myText, 
            text, 0.008f, true);
        // The button is re-enabled only after the typewriter text has finished.
        myButton.interactable = true;
    }

    private void ChangeDialogue() => StartCoroutine(ChangeDialogueCO());

    private IEnumerator ChangeDialogueCO()
    {
        myButton.interactable = false;
        yield return UtilitiesUI.ObjectDeactivation(textCanvasGroup, 0, 0.3f);
        myText.text = String.Empty;

        // The level total is the game-scene score plus the quiz score: 1200 + 300 gives 1500.
        int newTotalScore = EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).gameSceneScore
                             + EventManager.ServerPattern.Invoke<int>(QuizTopics.GetQuizScore);
        // The stored best for this level is read before SaveScore overwrites it; -1 is treated
        // below as having no previous score.
        int oldScore = EventManager.ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData)
            .ScoreLevels[EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel];
        
        string text = UtilitiesGen.BuildString("Il tuo punteggio per il ", numberWords[EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel],
                                                  " livello è: ", newTotalScore);
        
        // Dropping the sound and ChangeDialogue listeners makes the next click move on instead of
        // rerunning this summary.
        myButton.onClick.RemoveAllListeners();
        
        // Levels 1, 2 and 3 check survey flags 0, 1 and 2. If that survey is not done, the click
        // loads the survey scene; if LastLevelUnlocked is 4, it opens the screenshot quiz;
        // otherwise it loads the game menu. These checks run before SaveScore updates
        // LastLevelUnlocked further down.
        if(EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel.Equals(1)
           && !EventManager.ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).SurveysCompleted[0])
            myButton.onClick.AddListener(() =>
                UtilitiesGen.CallMethod(0.1f, () => 
                    UtilitiesGen.LoadScene(SceneName.Survey, 0.3f, myButton)));
        else if(EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel.Equals(2)
                && !EventManager.ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).SurveysCompleted[1])
            myButton.onClick.AddListener(() =>
                UtilitiesGen.CallMethod(0.1f, () => 
                    UtilitiesGen.LoadScene(SceneName.Survey, 0.3f, myButton)));

        else if(EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel.Equals(3)
                && !EventManager.ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).SurveysCompleted[2])
            myButton.onClick.AddListener(() =>
                UtilitiesGen.CallMethod(0.1f, () => 
                    UtilitiesGen.LoadScene(SceneName.Survey, 0.3f, myButton)));
        else if(EventManager.ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).LastLevelUnlocked.Equals(4))
            myButton.onClick.AddListener(() =>
            {
                // Fades the dialogue out over 0.2 s and opens the screenshot quiz panel after the
                // same delay.
                UtilitiesUI.ObjectDeactivation(myCanvasGroup, 0, 0.2f);
                UtilitiesGen.CallMethod(0.2f, () =>
                    EventManager.ServerPattern.Invoke(ScreenshotQuizTopics.OpenPanel));
            });
        else
            myButton.onClick.AddListener(() =>
                UtilitiesGen.CallMethod(0.1f, () =>
                    UtilitiesGen.LoadScene(SceneName.GameMenu, 0.3f, myButton)));
            
       
        myButton.onClick.AddListener(() => EventManager.ServerPattern.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.Button));

        UtilitiesUI.Activate(textCanvasGroup, 0.3f, false, 0, -100);
        yield return new WaitForSeconds(0.2f);
        
        yield return UtilitiesUI.WriteTextInTypewriterStyle(myText, text, 0.008f, true);

        // The record note appears only when a previous score exists and is beaten: old 1400 and
        // new 1500 shows it. With old -1 it never shows, though SaveScore still stores the new
        // total.
        if (!oldScore.Equals(-1) && newTotalScore > oldScore) {
            yield return new WaitForSeconds(0.25f);
            myText.text += "\n<color=#449226FF><i>New Record!</i></color>";
        }
        SaveScore(newTotalScore);

        myButton.interactable = true;
    }

    /// <summary>
    /// Stores _totalScore only if it beats the level's stored score, writing a cloned array back to
    /// ScoreLevels instead of editing it in place. Then it raises LastLevelUnlocked to currentLevel
    /// + 1 unless it is already 4 or higher than that: level 2 with 2 unlocked becomes 3.
    /// </summary>
    private void SaveScore(int _totalScore) {
        if (_totalScore > EventManager.ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).ScoreLevels[EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel]) {
            int[] newScores = UtilitiesGen.DeepClone(EventManager.ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).ScoreLevels);
            newScores[EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel] = _totalScore;
            EventManager.ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).ScoreLevels = newScores;
        }
        if (EventManager.ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).LastLevelUnlocked != 4
            && EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel + 1 >
            EventManager.ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).LastLevelUnlocked)
            EventManager.ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).LastLevelUnlocked =
                EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel + 1;
        // Resets the game-scene score so a later total does not include this level's score.
        EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).gameSceneScore = 0;
    }
}
