/*
 * Shows a dart image that flashes green when the Increase topic fires and red when Decrease fires,
 * then fades out. Each event restarts the effect: the running coroutine and the library fade
 * coroutine are stopped before a new one begins. The image starts hidden and can only be shown
 * through these two event topics.
 */
using System.Collections;
using Package.CustomLibrary;
using Package.EventManager.Implementation.ServerPattern;
using UnityEngine;
using UnityEngine.UI;
using static Package.CustomLibrary.UtilitiesUI;

public class DardManager : BaseMonoBehaviour {
    #region CORE
    public Repo repo;
    /// <summary>
    /// Set only while ShowDardCO is running, so ShowDart can tell when a previous flash must be
    /// interrupted.
    /// </summary>
    private Coroutine myCoroutine;
    /// <summary>
    /// Holds the fade-out coroutine returned by the library, so it can be stopped through
    /// StopLibraryCoroutine rather than StopCoroutine.
    /// </summary>
    private Coroutine libraryCoroutine;


    #region INITIALIZATION/FINALIZATION
    protected override void PreInitialization() {
        base.PreInitialization();
        // Hidden with zero values before any event can show it.
        ObjectDeactivation(repo.myCanvasGroup, 0, 0);
    }
    #endregion


    #region EVENTS
    protected override void AddEvents() {
        base.AddEvents();
        // The topics are registered here and their listeners in AddListeners.
        Package.EventManager.ServerPattern.AddEvent(DardTopics.Increase, TopicType.Event);
        Package.EventManager.ServerPattern.AddEvent(DardTopics.Decrease, TopicType.Event);
    }

    protected override void AddListeners() {
        base.AddListeners();
        Package.EventManager.ServerPattern.AddListener(DardTopics.Increase, () => ShowDart(Color.green));
        Package.EventManager.ServerPattern.AddListener(DardTopics.Decrease, () => ShowDart(Color.red));
    }
    #endregion
    #endregion


    #region CUSTOM METHODS
    private void ShowDart(Color _newColor) {
        // Both coroutines are stopped before the new flash, because a leftover fade-out would
        // otherwise keep changing the canvas group's alpha while the new flash runs.
        if (myCoroutine != null) {
            StopCoroutine(myCoroutine);
            myCoroutine = null;
        }
        if (libraryCoroutine != null) {
            StopLibraryCoroutine(libraryCoroutine);
            libraryCoroutine = null;
        }
        myCoroutine = StartCoroutine(ShowDardCO(_newColor));
    }


    private IEnumerator ShowDardCO(Color _newColor) {
        // Color and rotation are set while the image is still hidden, so the fade-in already shows
        // the new state.
        repo.myImage.color = _newColor;
        RotateDard(_newColor);
        yield return Activate(repo.myCanvasGroup, .15f);
        // The coroutine is stored before it is awaited, so a new event can cancel it mid-fade.
        libraryCoroutine = ObjectDeactivation(repo.myCanvasGroup, .6f, .7f);
        yield return libraryCoroutine;
        myCoroutine = null;
    }

    
    private void RotateDard(Color _newColor) {
        Vector3 newRot = repo.myRect.localEulerAngles;
        // Red points the dart down (z = 180) and green points it up (z = 0); any other color keeps
        // the previous rotation and logs an error.
        if (_newColor == Color.red)
            newRot.z = 180;
        else if (_newColor == Color.green)
            newRot.z = 0;
        else
            Debug.LogError("Invalid color in " + GetType().Name + "\n");
        repo.myRect.localEulerAngles = newRot;
    }
    #endregion


    #region CUSTOM CLASSES
    [System.Serializable]
    public class Repo {
        public Image myImage;
        public CanvasGroup myCanvasGroup;
        public RectTransform myRect;
    }
    #endregion
}
