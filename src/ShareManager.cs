/*
 * Shares a screenshot of the summary panel when its button is pressed. It hides its own panel and
 * switches the summary text to the capture layout first, then plays the flash that restores the
 * layout, and finally opens the share dialog.
 */
using System.Collections;
using Package;
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation.ServerPattern;
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;

public class ShareManager : BaseMonoBehaviour
{
    [System.Serializable]
    public class Repo
    {
        public CanvasGroup myCanvasGroup;

        public Button myButton;
    }

    public Repo repo;

    protected override void Initialization()
    {
        base.Initialization();

        repo.myButton.onClick.AddListener(delegate
        {
            StartCoroutine(TakeScreenshotCO());
        });
    }

    IEnumerator TakeScreenshotCO()
    {
        // The button stays disabled for the whole sequence, so repeated taps cannot start
        // overlapping captures; it is enabled again at the end.
        repo.myButton.interactable = false;

        yield return UtilitiesUI.ObjectDeactivation(repo.myCanvasGroup, .2f, 0);

        EventManager.ServerPattern.Invoke(ScreenshotQuizTopics.MoveText);

        // Screen pixels can be read only after the frame has rendered, so the capture waits for
        // the end of the frame, with the share panel hidden and the text moved.
        yield return new WaitForEndOfFrame();

        Texture2D screenshot = Sharing.CaptureScreenshot();

        yield return new WaitForSeconds(.2f);

        yield return EventManager.ServerPattern.Invoke<Coroutine>(ScreenshotQuizTopics.PlayScreenshotEffect);

        yield return UtilitiesUI.Activate(repo.myCanvasGroup, .2f, false, 0, -100);

        // Sharing happens after the layout is restored, but the captured texture still holds the
        // capture layout.
        Sharing.ShareTexture2D(screenshot, "Screenshot", string.Empty, string.Empty);

        repo.myButton.interactable = true;
    }
}
