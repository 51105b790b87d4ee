/*
 * Runs a countdown of the given number of seconds, shown as minutes and seconds in a Text and
 * started by the Start event topic. Each tick it waits while the pause topic reports true. When it
 * reaches zero it opens the level completed panel and sets pause to true.
 */
using Package.EventManager.Implementation.ServerPattern;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CountdownManager : BaseMonoBehaviour
{
    [System.Serializable]
    public class Repo
    {
        public Text timeText;

    }
    public Repo repo;

    public int seconds = 90;
    protected override void PreInitialization()
    {
        base.PreInitialization();

        if (repo.timeText == null)
            Debug.LogError(this.GetType().Name + " has empty references\n");

        if (this.seconds.Equals(0))
            Debug.LogWarning("Attention: seconds variable of " + this.GetType().Name + " cannot be equal to 0\n");
 
    }

    protected override void AddEvents()
    {
        base.AddEvents();

        Package.EventManager.ServerPattern.AddEvent(CountdownTopics.Start, TopicType.Event);

    }

    protected override void AddListeners()
    {
        base.AddListeners();

        Package.EventManager.ServerPattern.AddListener(CountdownTopics.Start,
            delegate
            {
                // Each Start invocation starts a new coroutine and does not stop one that is
                // already running.
                StartCoroutine(CountdownCO());
            });
    }

    IEnumerator CountdownCO()
    {
        // Counts from seconds down to 1. With seconds at 0 or below the body never runs and the
        // end steps happen at once.
        for(int i = this.seconds; i > 0; i--)
        {
            if(Package.EventManager.ServerPattern.Invoke<bool>(PauseTopics.GetIsPausedValue))
            {
                // WaitWhile polls the pause topic every frame and resumes on the first frame it
                // returns false.
                yield return new WaitWhile(() => Package.EventManager.ServerPattern.Invoke<bool>(PauseTopics.GetIsPausedValue));
            }

            // Minutes and seconds: i = 90 shows "1:30", i = 5 shows "0:05".
            repo.timeText.text = string.Format("{0:0}:{1:00}", i / 60, i % 60);
            // A realtime wait is used, so changes to Time.timeScale do not stretch or stop the
            // ticks.
            yield return new WaitForSecondsRealtime(1);
        }

        repo.timeText.text = "0:00"; 
        Package.EventManager.ServerPattern.Invoke(LevelCompletedTopics.OpenPanel);
        Package.EventManager.ServerPattern.Invoke(PauseTopics.SetPause,true);
        Debug.Log("Countdown finished\n");
    }



}
