/*
 * Runs one quiz round for the current level: it answers question, answer, counter, score and panel
 * requests over the event server, and it judges a chosen answer. Every lookup reads the level
 * index from the player's temporary data, and questionCounter picks the question inside that
 * level's database. Choosing an answer runs ElaborateAnswerCO, which locks the four answer slots,
 * stops the countdown, then colours and scores the pick. It then hands over to EndCurrentAnswerCO,
 * which either opens the end-of-quiz dialogue or resets the countdown and moves on to the next
 * question.
 */
using System.Collections;
using Package;
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation.ServerPattern;
using UnityEngine;

public class QuizManager : BaseMonoBehaviour
{
    /// <summary>
    /// References set in the Inspector: the quiz panel's canvas group and one quiz database per
    /// level, indexed by currentLevel.
    /// </summary>
    [System.Serializable]
    public class Repo
    {
        public CanvasGroup myCanvasGroup;

        public QuizDatabase[] databases;
    }

    public Repo repo;

    /// <summary>
    /// Zero-based index of the question on screen; only ChangeAnswers advances it.
    /// </summary>
    int questionCounter = 0;
    int numberCorrectAnswers = 0;
    /// <summary>
    /// Accumulated points, raised only through the NumberCorrectAnswers setter.
    /// </summary>
    int totalQuizScore = 0;

    public int correctAnswerScore = 50;

    /// <summary>
    /// Every assignment adds correctAnswerScore to totalQuizScore, whatever value is assigned, so
    /// each NumberCorrectAnswers++ is worth one award: two correct answers at the default 50 give a
    /// score of 100.
    /// </summary>
    public int NumberCorrectAnswers { get => numberCorrectAnswers; set
                                      {
                                          numberCorrectAnswers = value;
                                          totalQuizScore += correctAnswerScore;
                                      }
    }

    /// <summary>
    /// The correct-answer feedback has the awarded points appended, so at the default score it ends
    /// in "+50".
    /// </summary>
    const string CORRECT_ANSWER_FEEDBACK = "Bravo!\nRisposta esatta: +";
    const string WRONG_ANSWER_FEEDBACK = "Accidenti! Risposta Sbagliata!";

    protected override void PreInitialization()
    {
        base.PreInitialization();

        // The panel starts hidden, with zero timing arguments, until ShowPanel fades it in.
        UtilitiesUI.ObjectDeactivation(repo.myCanvasGroup, 0, 0);
    }

    protected override void AddEvents()
    {
        base.AddEvents();

        // Function topics return a value to the caller, while event topics only notify their
        // listeners.
        EventManager.ServerPattern.AddEvent<string>(QuizTopics.GetQuestion, TopicType.Function, false);
        EventManager.ServerPattern.AddEvent<string, int>(QuizTopics.GetAnswer, TopicType.Function, false);
        EventManager.ServerPattern.AddEvent<int>(QuizTopics.GetCounter, TopicType.Function, false);
        EventManager.ServerPattern.AddEvent<int>(QuizTopics.ElaborateAnswer, TopicType.Event, false);
        EventManager.ServerPattern.AddEvent<Coroutine>(QuizTopics.ShowPanel, TopicType.Function, false);
        EventManager.ServerPattern.AddEvent<Coroutine>(QuizTopics.IncreasePhase, TopicType.Function, false);
        EventManager.ServerPattern.AddEvent(QuizTopics.DisableAnswersInteraction, TopicType.Event, false);
        EventManager.ServerPattern.AddEvent<int>(QuizTopics.GetCorrectAnswers, TopicType.Function, false);
        EventManager.ServerPattern.AddEvent<Coroutine>(QuizTopics.HidePanel, TopicType.Function, false);
        EventManager.ServerPattern.AddEvent<int>(QuizTopics.GetQuizScore, TopicType.Function, false);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.ServerPattern.AddListener<string>(QuizTopics.GetQuestion, delegate
        {
            // The level is looked up on each call, so a level change is picked up; currentLevel
            // and questionCounter must both be in range of the databases and quiz arrays.
            return repo.databases[EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel].quiz[questionCounter].question;
        });

        EventManager.ServerPattern.AddListener<string, int>(QuizTopics.GetAnswer, delegate (int _index)
        {
            // _index selects one of the current question's answers, the same index that
            // ElaborateAnswer later receives for the pick.
            return repo.databases[EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel].quiz[questionCounter].answers[_index].answer;
        });

        EventManager.ServerPattern.AddListener<int>(QuizTopics.GetCounter, delegate
        {
            return questionCounter;
        });

        EventManager.ServerPattern.AddListener<int>(QuizTopics.ElaborateAnswer, ElaborateAnswer);

        EventManager.ServerPattern.AddListener<Coroutine>(QuizTopics.ShowPanel, delegate
        {
            return UtilitiesUI.Activate(repo.myCanvasGroup, .3f, false, 0, -100);
        });

        EventManager.ServerPattern.AddListener<Coroutine>(QuizTopics.IncreasePhase, delegate
        {
            // Ends the question with no answer picked; -1 tells EndCurrentAnswerCO that there is
            // no answer image to reset.
            return EndCurrentAnswer(-1);
        });

        EventManager.ServerPattern.AddListener(QuizTopics.DisableAnswersInteraction, delegate ()
        {
            ManageButtonsInteraction(false);
        });

        EventManager.ServerPattern.AddListener<int>(QuizTopics.GetCorrectAnswers, delegate ()
        {
            return numberCorrectAnswers;
        });

        EventManager.ServerPattern.AddListener<Coroutine>(QuizTopics.HidePanel, delegate ()
        {
            return UtilitiesUI.ObjectDeactivation(repo.myCanvasGroup, 0, .3f);
        });

        EventManager.ServerPattern.AddListener<int>(QuizTopics.GetQuizScore, delegate ()
        {
            return totalQuizScore;
        });
    }

    void Start()
    {
        EventManager.ServerPattern.Invoke<Coroutine, AudioClipName>(SoundManagerTopics.SwitchMusic, AudioClipName.Quiz);
    }

    void ElaborateAnswer(int _index)
    {
        StartCoroutine(ElaborateAnswerCO(_index));
    }

    IEnumerator ElaborateAnswerCO(int _index)
    {
        // The buttons are locked first, so a second tap cannot start another evaluation while this
        // one waits.
        ManageButtonsInteraction(false);

        EventManager.ServerPattern.Invoke(QuizCountdownTopics.StopCountdown);

        // Yellow marks the pick during the half-second pause, and the result colour then replaces
        // it.
        EventManager.ServerPattern.Invoke<Color>(UtilitiesGen.BuildString(AnswerTopics.ChangeColor_, _index), Color.yellow);

        yield return new WaitForSeconds(.5f);

        QuizDatabase db = repo.databases[EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel];

        if (db.quiz[questionCounter].answers[_index].isCorrect)
        {
            // The increment goes through the setter, which also adds the points to totalQuizScore.
            NumberCorrectAnswers++;

            EventManager.ServerPattern.Invoke<Color>(UtilitiesGen.BuildString(AnswerTopics.ChangeColor_, _index), Color.green);
            EventManager.ServerPattern.Invoke(QuizQuestionTopics.ShowAnswerFeedback, CORRECT_ANSWER_FEEDBACK + correctAnswerScore);

            EventManager.ServerPattern.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.CorrectAnswer);
        }
        else
        {
            EventManager.ServerPattern.Invoke<Color>(UtilitiesGen.BuildString(AnswerTopics.ChangeColor_, _index), Color.red);
            EventManager.ServerPattern.Invoke(QuizQuestionTopics.ShowAnswerFeedback, WRONG_ANSWER_FEEDBACK);

            EventManager.ServerPattern.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.WrongAnswer);
        }

        EventManager.ServerPattern.Invoke(QuizCountdownTopics.StopSound);

        // The coloured answer and the feedback stay visible for two seconds before the quiz moves
        // on.
        yield return new WaitForSeconds(2);

        // Waiting on the returned Coroutine keeps this coroutine alive until the next question has
        // started or the end dialogue has opened.
        yield return EndCurrentAnswer(_index);
    }

    Coroutine EndCurrentAnswer(int _index = -1)
    {
        return StartCoroutine(EndCurrentAnswerCO(_index));
    }

    IEnumerator EndCurrentAnswerCO(int _index)
    {
        QuizDatabase db = repo.databases[EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel];

        // The last question is reached when the counter equals Length - 1: with five questions,
        // counter 4 opens the end dialogue instead of advancing.
        if (questionCounter >= (db.quiz.Length - 1))
        {
            EventManager.ServerPattern.Invoke(QuizDialogueTopics.OpenPanelOnEndQuiz);
        }
        else
        {
            // The countdown reset finishes before the answers and question are swapped.
            yield return EventManager.ServerPattern.Invoke<Coroutine>(QuizCountdownTopics.ResetCountdown);

            //RESET ANSWER: ANSWER RESET, QUESTION CHANGE;
            if(_index != -1)
                EventManager.ServerPattern.Invoke(UtilitiesGen.BuildString(AnswerTopics.ResetImage_, _index));
            
            // ChangeAnswers raises the change topics and then increments questionCounter.
            ChangeAnswers();

            yield return new WaitForSeconds(.1f);

            EventManager.ServerPattern.Invoke(QuizCountdownTopics.StartCountdown);
        }
    }

    /// <summary>
    /// Sends the same interaction state to each of the four answer slots 0 to 3, each on its own
    /// topic built from the prefix and the slot index.
    /// </summary>
    void ManageButtonsInteraction(bool _value)
    {
        for (int i = 0; i < 4; i ++)
        {
            EventManager.ServerPattern.Invoke<bool>(UtilitiesGen.BuildString(AnswerTopics.ManageInteraction_, i), _value);
        }
    }

    /// <summary>
    /// Tells each of the four slots to change its answer and the question panel to change its
    /// question, then advances questionCounter.
    /// </summary>
    void ChangeAnswers()
    {
        for (int i = 0; i < 4; i++)
        {
            EventManager.ServerPattern.Invoke(UtilitiesGen.BuildString(AnswerTopics.ChangeAnswer_, i));
        }

        EventManager.ServerPattern.Invoke(QuizQuestionTopics.ChangeQuestion);

        questionCounter++;
    }
}
