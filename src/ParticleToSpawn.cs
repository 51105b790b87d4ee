/*
 * A pooled UI particle takes its sprite from its type, fades in from 40% alpha and walks a
 * waypoint path fetched from the event bus, then hands itself back to the pool at the end. The
 * movement coroutine turns the path into absolute targets by subtracting each point from the spawn
 * position, and it starts the fade itself. A tap counts once per spawn through canClick. It stops
 * the movement, plays the explosion and tilt, applies the score and shows a rising floating number
 * before returning the object to the pool. The path and fade loops poll the pause topic every
 * frame.
 */
using System;
using Package.EventManager.Implementation.ServerPattern;
using Package.CustomLibrary;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// <para>
/// When spawned, the particle will fadeIn.<br/>
/// It will move following the waypoints of the current path, taking the path seconds to travel all of them. When finished it returns to the pool.<br/>
/// It will also applyScore on tap, explode and show a floating feedback, then return to the pool.<br/>
/// This particle has a type (GOOD or BAD) which defines its sprite and the score applied on tap.
/// </para>
/// </summary>

public class ParticleToSpawn : MonoBehaviour, IPooledObject, IPointerDownHandler
{
    /// <summary>
    /// Scene references set in the Inspector; the visual state that the coroutines change lives on
    /// these objects.
    /// </summary>
    [Serializable]
    public class Repo
    {
        public RectTransform myRect;
        public Image myImage;
        public CanvasGroup expolsionCanvasGroup;
        public RectTransform explosionRectTransform;
        public Text feedbackText;
        public CanvasGroup feedbackCanvasGroup;
    }
    public float fadeTime;
    /// <summary>
    /// Decides the sprite, the score on tap and the pool tag used to return the object; None is
    /// rejected with an error.
    /// </summary>
    [SerializeField] private ParticleTypeEnum type;
    [SerializeField] private Repo repo;
    /// <summary>
    /// Makes sure a particle scores at most once per spawn; the path coroutine sets it back to true
    /// when it starts.
    /// </summary>
    private bool canClick = true;
    /// <summary>
    /// Absolute anchored positions to visit, rebuilt on every spawn from the current spawn
    /// position.
    /// </summary>
    private Vector2[] myPath;
    /// <summary>
    /// Handle of the path coroutine, kept so ExplodeCO can stop the movement.
    /// </summary>
    private Coroutine myCoroutine;
    /// <summary>
    /// Given in percent and divided by 100, so the image starts at alpha 0.4.
    /// </summary>
    private const float START_ALPHA_PERCENT = 40f;
    private float scaleInTime = 0.25f;
    private float fadeOutTime = 1.25f;

    #region Protected Methods

    /// <summary>
    /// FollowPath reads myPath, so InitParticlePath has to fill it first.
    /// </summary>
    public void OnObjectSpawn()
    {
        InitParticleData();
        InitParticlePath();
        FollowPath();
    }

    #endregion Protected Methods

    #region Private Methods

    private void InitParticleData()
    {
        if (type.Equals(ParticleTypeEnum.None))
        {
            Debug.LogError($"{gameObject.name} has 'None' enum value\n");
            return;
        }
        // Good particles ask for the current good sprite; any other non-None type asks for the bad
        // one.
        repo.myImage.sprite = EventManager.ServerPattern.Invoke<Sprite>(type.Equals(ParticleTypeEnum.GoodParticle) ? AllParticlesTopics.GetCurrentGoodParticleSprite : AllParticlesTopics.GetCurrentBadParticleSprite);
        Color temp_color = repo.myImage.color;
        temp_color.a = START_ALPHA_PERCENT / 100;
        repo.myImage.color = temp_color;
    }

    private void InitParticlePath()
    {
        Vector2[] temp_path = EventManager.ServerPattern.Invoke<Vector2[]>(PathGeneratorTopics.GetCurrentParticlePath);
        Vector2 temp_spawnPos = GetComponent<RectTransform>().anchoredPosition;
        myPath = new Vector2[temp_path.Length];

        // The point is subtracted, not added, so the path is mirrored. A waypoint at (100, 300)
        // puts the target 100 left of and 300 below the spawn point, so paths with growing y move
        // the particle downward.
        for (int i = 0; i < myPath.Length; i++) myPath[i] = temp_spawnPos - temp_path[i];
    }

    private void FollowPath() => myCoroutine = StartCoroutine(MoveToNextWayPointCO());

    private IEnumerator DissolveCO()
    {
        Color temp_color      = repo.myImage.color;
        float temp_seconds    = 0;
        float temp_startValue = temp_color.a;
        // A more opaque start gives a longer fade; with fadeTime 1 and a start alpha of 0.4 it
        // lasts 1.4 seconds.
        float temp_duration   = fadeTime + fadeTime * temp_color.a;

        while (temp_seconds < 1)
        {
            // While paused, the loop waits without advancing, so the fade resumes where it
            // stopped.
            if (EventManager.ServerPattern.Invoke<bool>(PauseTopics.GetIsPausedValue))
                yield return new WaitWhile(() => EventManager.ServerPattern.Invoke<bool>(PauseTopics.GetIsPausedValue));
            temp_color.a = Mathf.Lerp(temp_startValue, 1, temp_seconds);
            repo.myImage.color = temp_color;
            temp_seconds += Time.deltaTime / temp_duration;
            yield return null;
        }
    }

    private IEnumerator MoveToNextWayPointCO()
    {
        // Each segment gets an equal share of the total path time whatever its length; 10 seconds
        // over 5 waypoints gives 2 seconds per segment.
        float temp_seconds = EventManager.ServerPattern.Invoke<float>(SpawnGeneratorTopics.GetPathSeconds) / myPath.Length;
        int temp_loop      = 0;

        float temp_step    = 0;
        Vector2 temp_start = repo.myRect.anchoredPosition;
        canClick           = true;
        // The fade starts 0.1 seconds after the movement, through a delayed call.
        UtilitiesGen.CallMethod(0.1f, () => StartCoroutine(DissolveCO()));

        while (temp_loop < myPath.Length)
        {
            while (temp_step < 1)
            {
                if (EventManager.ServerPattern.Invoke<bool>(PauseTopics.GetIsPausedValue))
                    yield return new WaitWhile(() => EventManager.ServerPattern.Invoke<bool>(PauseTopics.GetIsPausedValue));
                temp_step            += Time.deltaTime / temp_seconds;
                // Vector2.Lerp clamps the step, so overshooting 1 on the last frame lands exactly
                // on the waypoint.
                repo.myRect.anchoredPosition = Vector2.Lerp(temp_start, myPath[temp_loop], temp_step);
                yield return null;
            }

            temp_step  = 0;
            // The next segment starts at the waypoint just reached, so the segments chain without
            // gaps.
            temp_start = myPath[temp_loop];
            repo.myRect.anchoredPosition = temp_start;

            temp_loop++;
        }
        // Reached only when the path completes without an explosion; ExplodeCO stops this
        // coroutine earlier and returns the object itself.
        MakeAvailableToSpawn();
    }

    /// <summary>
    /// The pool tag is converted from type by UtilitiesGen.EnumConverter, so the object goes back
    /// under the tag that matches its type.
    /// </summary>
    private void MakeAvailableToSpawn() => EventManager.ServerPattern.Invoke(ObjectPoolerTopics.Hide, UtilitiesGen.EnumConverter<ObjectPoolerTag>(type), gameObject);

    public void OnPointerDown(PointerEventData eventData)
    {
        // Ignores taps after the first one, and taps on a particle that has already exploded.
        if (!canClick) return;
        canClick = false;
        Explode();
        SetScoreOnTap();
        EventManager.ServerPattern.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.Tap);
    }

    private void SetScoreOnTap()
    {
        if (type.Equals(ParticleTypeEnum.None))
        {
            Debug.LogError("Particle cannot be 'None'\n");
            return;
        }

        // Tapping a good particle is a penalty: the good-fail counter gets -20, the score drops by
        // 20 and "-20" is shown. Tapping a bad one adds 10 to its success counter and to the score
        // and shows "+10".
        if (type.Equals(ParticleTypeEnum.GoodParticle))
        {
            EventManager.ServerPattern.Invoke(LevelCompletedTopics.SetFailGoodParticleCounter, -20);
            EventManager.ServerPattern.Invoke(ScoreTopics.Decrease, 20);
            SetNegativeFloatingFeedback(20);
        }
        else if (type.Equals(ParticleTypeEnum.BadParticle))
        {
            EventManager.ServerPattern.Invoke(LevelCompletedTopics.SetSuccessBadParticleCounter, 10);
            EventManager.ServerPattern.Invoke(ScoreTopics.Increase, 10);
            SetPositiveFloatingFeedback(10);
        }
    }

    public void Explode()
    {
        // A particle that exploded on the damage line takes no tap either.
        canClick = false;
        StartCoroutine(ExplodeCO());
        StartCoroutine(RotateCO());
    }

    private IEnumerator ExplodeCO()
    {
        // Stops the path, so the particle neither moves on nor reaches the pool return at the end
        // of the path.
        StopCoroutine(myCoroutine);
        // The feedback rises from here, so it is put back here when the particle returns to the pool.
        Vector2 temp_feedbackOffsetMax = repo.feedbackText.rectTransform.offsetMax;
        repo.myImage.enabled = false;
        repo.expolsionCanvasGroup.gameObject.SetActive(true);
        repo.expolsionCanvasGroup.alpha = 1;

        UtilitiesUI.Scale(repo.expolsionCanvasGroup.gameObject, scaleInTime, new Vector3(0, 0, 1), new Vector3(1.3f, 1.3f, 1));
        UtilitiesUI.ObjectDeactivation(repo.expolsionCanvasGroup, scaleInTime - 0.1f, fadeOutTime);
        // A real-time wait, so this delay ignores Time.timeScale, unlike the frame-based loops
        // elsewhere.
        yield return new WaitForSecondsRealtime(fadeOutTime);

        //Reset state
        MakeAvailableToSpawn();
        repo.myImage.enabled = true;
        // The explosion scale goes back to 0, where the next scale-in begins.
        repo.expolsionCanvasGroup.gameObject.GetComponent<RectTransform>().localScale = new Vector3(0, 0, 1);
        repo.feedbackText.rectTransform.offsetMax = temp_feedbackOffsetMax;
        repo.expolsionCanvasGroup.gameObject.SetActive(false);
    }

    private IEnumerator RotateCO()
    {
        // The tilt finishes 0.05 seconds before the explosion's fade-out time, 1.2 seconds with
        // the default values.
        float temp_seconds        = fadeOutTime - 0.05f;
        // Held as a Vector2, which drops the z angle, so the tilt is interpolated from 0 to a
        // random angle between -10 and 10 degrees.
        Vector2 temp_startAngles  = repo.explosionRectTransform.localEulerAngles;
        Vector3 temp_targetAngles = new Vector3(temp_startAngles.x, temp_startAngles.y, Random.Range(-10f, 10f));

        Vector3 temp_angles = temp_startAngles;
        float temp_step     = 0;

        while (temp_step < 1)
        {
            temp_step += Time.deltaTime / temp_seconds;
            temp_angles = Vector3.Lerp(temp_startAngles, temp_targetAngles, temp_step);

            repo.explosionRectTransform.localEulerAngles = temp_angles;
            yield return null;
        }
        repo.explosionRectTransform.localEulerAngles = temp_targetAngles;
    }

    private void SetPositiveFloatingFeedback(int _value)
    {
        repo.feedbackText.color = Color.green;
        // Built as "+" followed by the value, for example "+10".
        repo.feedbackText.text  = UtilitiesGen.BuildString("+", _value);
        StartCoroutine(ManageFloatingFeedbackCO());
    }

    public void SetNegativeFloatingFeedback(int _value)
    {
        repo.feedbackText.color = Color.red;
        // The value is negated and formatted with the invariant culture, so 20 is shown as "-20".
        repo.feedbackText.text  = (-_value).ToString(System.Globalization.CultureInfo.InvariantCulture);
        StartCoroutine(ManageFloatingFeedbackCO());
    }

    private IEnumerator ManageFloatingFeedbackCO()
    {
        repo.feedbackText.gameObject.SetActive(true);
        repo.feedbackCanvasGroup.alpha = 1;
        Vector2 temp_offsetMax = repo.feedbackText.rectTransform.offsetMax;
        float temp_step        = 0;
        float temp_startValue  = temp_offsetMax.y;
        // The top edge rises 140 units over 1.5 seconds while UtilitiesUI.ObjectDeactivation fades
        // the canvas group with its own timings.
        float temp_targetValue = temp_offsetMax.y + 140;

        UtilitiesUI.ObjectDeactivation(repo.feedbackCanvasGroup, 0.5f, 0.5f);
        while (temp_step < 1)
        {
            temp_step += Time.deltaTime / 1.5f;
            temp_offsetMax.y = Mathf.Lerp(temp_startValue, temp_targetValue, temp_step);

            repo.feedbackText.rectTransform.offsetMax = temp_offsetMax;
            yield return null;
        }
    }

    #endregion Private Methods

    #region Nested Types

    /// <summary>
    /// Values are converted to ObjectPoolerTag when the object returns to the pool; None is
    /// rejected by InitParticleData and SetScoreOnTap.
    /// </summary>
    public enum ParticleTypeEnum
    {
        None         = -1,
        GoodParticle = 0,
        BadParticle  = 1
    }

    #endregion Nested Types
}
