using Package.CustomLibrary;
using System.Collections;
using UnityEngine;

//Used to move the logo in the intro that has been used as a splash screen
public class SinWaveMover : BaseMonoBehaviour
{
    RectTransform myRect;
    Vector3 startPosition;

    [SerializeField] float seconds = 5;

    /// <summary>
    /// Amplitude is in anchored-position units, the sideways swing on each side of the centre.
    /// </summary>
    readonly float amplitude = 130;
    /// <summary>
    /// Period in seconds for one full sine cycle; degrees advance 360 / 2.5 = 144 per second.
    /// </summary>
    readonly float period = 2.5f;

    protected override void PreInitialization()
    {
        base.PreInitialization();
        myRect = GetComponent<RectTransform>();
        startPosition = myRect.anchoredPosition;
    }

    private IEnumerator Start()
    {
        yield return new WaitForSeconds(1);
        StartCoroutine(StartSinPathCO());
    }

    IEnumerator StartSinPathCO()
    {

        Vector3 centerPosition = startPosition;
        Vector3 curveOffset = new Vector3(0, 0, 0);
        float step = 0;
        float degrees = 0;

        // Step rises by deltaTime / seconds, so with seconds = 5 the centre moves from
        // startPosition.y to its mirror -startPosition.y over about five seconds; the last frame
        // may stop just short of 1.
        while (step < 1)
        {
            // Y linear movement of the center, regulated by step.
            centerPosition.y = Mathf.Lerp(startPosition.y, -startPosition.y, step);
            step += Time.deltaTime / seconds;

            // Increments for the curve offset.
            degrees = Mathf.Repeat(degrees + Time.deltaTime * (360f / period), 360f);
            curveOffset.x = amplitude * Mathf.Sin(degrees * Mathf.Deg2Rad);
            curveOffset.y = 0;
            curveOffset.z = 0;

            // Apply the position.
            myRect.anchoredPosition = centerPosition + curveOffset;
            yield return null;
        }
    }
}
