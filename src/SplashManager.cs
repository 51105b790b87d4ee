/*
 * Waits waitSeconds, fades the CanvasGroup from 1 to 0 over fadeTime, pauses 0.2 seconds, then
 * loads build index 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashManager : MonoBehaviour
{
    #region Public Variables

    public CanvasGroup myCanvasGroup;
    public float waitSeconds = 2.55f;
    public float fadeTime = 0.25f;

    #endregion


    #region Methods

    private IEnumerator Start()
    {
        float temp_step = 0;
        yield return new WaitForSeconds(waitSeconds);

        while (temp_step < 1)
        {
            // Example: with fadeTime 0.25 at 60 fps, each frame adds about 0.067, so the fade ends
            // in roughly 15 frames.
            temp_step += Time.deltaTime / fadeTime;
            myCanvasGroup.alpha = Mathf.Lerp(1, 0, temp_step);
            yield return null;
        }

        myCanvasGroup.alpha = 0;
        yield return new WaitForSeconds(0.2f);

        SceneManager.LoadScene(1);
    }

    #endregion
}
