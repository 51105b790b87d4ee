/*
 * Drives the quiz timer bar through the event manager. The start topic launches a coroutine that
 * drains barImage.fillAmount from 1 to 0 over `seconds` and plays the warning clip once near the
 * end. When it finishes, it disables answers, shows the time-out message and yields on the phase
 * increase. The reset topic refills the bar over half a second, and a new countdown waits until
 * that refill has cleared resetCoroutine.
 */
using System;
using System.Collections;
using Package.CustomLibrary;
using Package.EventManager.Implementation;
using Package.EventManager.Implementation.ServerPattern;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class QuizCountdownManager : BaseMonoBehaviour
{
    [Range(10, 120)]
    public int seconds;
    public Image barImage;
    public AudioSource mySource;
    
    /// <summary>
    /// Non-null while a countdown is running, so StartCountdown ignores repeated start requests; it
    /// is cleared by the stop topic or just before the phase increase.
    /// </summary>
    private Coroutine countdownCoroutine;
    private bool timeClipHasBeenPlayed = false;
    /// <summary>
    /// Set by the ResetCountdown listener and nulled at the end of ResetCountdownCO;
    /// StartCountdownCO polls it through ResetCoroutineIsNull.
    /// </summary>
    private Coroutine resetCoroutine;
    
    protected override void AddEvents()
    {
        base.AddEvents();
        EventManager.ServerPattern.AddEvent(QuizCountdownTopics.StartCountdown, TopicType.Event);
        EventManager.ServerPattern.AddEvent(QuizCountdownTopics.StopCountdown, TopicType.Event);
        // Registered as a function returning the Coroutine, so callers can yield on the bar refill
        // until it completes.
        EventManager.ServerPattern.AddEvent<Coroutine>(QuizCountdownTopics.ResetCountdown, TopicType.Function);
        EventManager.ServerPattern.AddEvent(QuizCountdownTopics.StopSound, TopicType.Event);
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        EventManager.ServerPattern.AddListener(QuizCountdownTopics.StartCountdown,
            new CustomDelegate(StartCountdown));
        EventManager.ServerPattern.AddListener(QuizCountdownTopics.StopCountdown,
            new CustomDelegate(StopCoroutine));
        EventManager.ServerPattern.AddListener(QuizCountdownTopics.ResetCountdown,
            new CustomFunction<Coroutine>(() => resetCoroutine = StartCoroutine(ResetCountdownCO())));
        EventManager.ServerPattern.AddListener(QuizCountdownTopics.StopSound,
            new CustomDelegate(() => mySource.Stop()));
    }

    private void StartCountdown()
    {
        if (countdownCoroutine != null)
            return;
        countdownCoroutine = StartCoroutine(StartCountdownCO(seconds));
    }

    private IEnumerator StartCountdownCO(float _seconds)
    {
        // Waits for any refill in progress to finish; otherwise both coroutines would write
        // fillAmount in the same frames.
        yield return new WaitUntil(ResetCoroutineIsNull);
        timeClipHasBeenPlayed = false;
        float step = 0f;
        while (step < 1f)
        {
            // Adds the fraction of the total duration that passed this frame: with _seconds = 20
            // at 60 fps each frame adds about 0.00083, so step reaches 1 after about 1200 frames.
            step += Time.deltaTime / _seconds;
            barImage.fillAmount = Mathf.Lerp(1f, 0f, step);
            // Warning threshold is seven seconds before the end: with _seconds = 20, the clip
            // starts once step reaches 1 - 7/20 = 0.65, and plays at most once per run.
            if (step >= 1f - (7 / _seconds) && !timeClipHasBeenPlayed)
            {
                timeClipHasBeenPlayed = true;
                mySource.Play();
            }
            yield return null;
        }
        EventManager.ServerPattern.Invoke(QuizTopics.DisableAnswersInteraction);
        EventManager.ServerPattern.Invoke(QuizQuestionTopics.ShowAnswerFeedback, "Ops!\nTempo scaduto!");
        yield return new WaitForSecondsRealtime(2f);
        // Cleared before invoking IncreasePhase, so a StartCountdown raised during the phase
        // change is not ignored by the guard in StartCountdown.
        countdownCoroutine = null;
        yield return EventManager.ServerPattern.Invoke<Coroutine>(QuizTopics.IncreasePhase);
    }

    private void StopCoroutine()
    {
        // Clearing the field lets the next StartCountdown begin a fresh run; timeClipHasBeenPlayed
        // is reset when that run starts.
        StopCoroutine(countdownCoroutine);
        countdownCoroutine = null;
    }

    private bool ResetCoroutineIsNull() => resetCoroutine == null;

    private IEnumerator ResetCountdownCO()
    {
        float step = 0f;
        float startFillAmount = barImage.fillAmount;
        while (step < 1f)
        {
            // The refill always lasts half a second, whatever the starting fill: from 0.4, the bar
            // climbs the remaining 0.6 in 0.5 s.
            step += Time.deltaTime / 0.5f;
            barImage.fillAmount = Mathf.Lerp(startFillAmount, 1f, step);
            yield return null;
        }
        Debug.Log("Countdown reset completed\n");
        // Releases a countdown that is waiting in WaitUntil(ResetCoroutineIsNull).
        resetCoroutine = null;
    }
}
