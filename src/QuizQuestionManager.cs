/*
 * Shows the current question text in a panel and swaps it when QuizManager moves on or reports a
 * result. Both paths run as coroutines that hide the canvas group, replace the text and show it
 * again. The feedback path also rewrites the text in typewriter style.
 */
using System.Collections;
using System.Collections.Generic;
using Package;
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation.ServerPattern;
using UnityEngine;
using UnityEngine.UI;

public class QuizQuestionManager : BaseMonoBehaviour
{

    [System.Serializable]
    public class Repo
    {
        public Text myText;

        public CanvasGroup myCanvasGroup;
    }

    public Repo repo;

    protected override void PreInitialization()
    {
        base.PreInitialization();

        // A missing Inspector reference is only logged here; later calls that use it still fail.
        if (repo.myText == null || repo.myCanvasGroup == null)
            Debug.LogError(GetType().Name + " has an empty public reference\n");
    }

    protected override void AddEvents()
    {
        base.AddEvents();

        EventManager.ServerPattern.AddEvent(QuizQuestionTopics.ChangeQuestion, TopicType.Event, false);
        EventManager.ServerPattern.AddEvent<string>(QuizQuestionTopics.ShowAnswerFeedback, TopicType.Event, false);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.ServerPattern.AddListener(QuizQuestionTopics.ChangeQuestion, ChangeQuestion);

        EventManager.ServerPattern.AddListener<string>(QuizQuestionTopics.ShowAnswerFeedback, ShowAnswerFeedback);
    }

    void Start()
    {
        // The counter starts at zero, so this shows the level's first question.
        repo.myText.text = EventManager.ServerPattern.Invoke<string>(QuizTopics.GetQuestion);
    }

    void ChangeQuestion()
    {
        StartCoroutine(ChangeQuestionCO());
    }

    IEnumerator ChangeQuestionCO()
    {
        // The text is fetched only after this 0.3 s hide, and by then QuizManager has already
        // incremented its counter, so the new question is read.
        yield return UtilitiesUI.ObjectDeactivation(repo.myCanvasGroup, 0, .3f);

        repo.myText.text = EventManager.ServerPattern.Invoke<string>(QuizTopics.GetQuestion);

        yield return UtilitiesUI.Activate(repo.myCanvasGroup, .3f, false, 0, -100);
    }

    void ShowAnswerFeedback(string _text)
    {
        StartCoroutine(ShowAnswerFeedbackCO(_text));
    }

    IEnumerator ShowAnswerFeedbackCO(string _text)
    {
        yield return UtilitiesUI.ObjectDeactivation(repo.myCanvasGroup, 0, .2f);

        repo.myText.text = _text;

        yield return new WaitForSeconds(.2f);

        // This uses 0 where ChangeQuestionCO uses 0.3, and the typewriter call then writes _text
        // again with a 0.008 step.
        UtilitiesUI.Activate(repo.myCanvasGroup, 0, false, 0, -100);

        yield return UtilitiesUI.WriteTextInTypewriterStyle(repo.myText, _text, .008f, true);
    }
}
