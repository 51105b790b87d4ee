using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class OpenURL : BaseMonoBehaviour
{
    #region Public Variables

    [Range(0, 2)]
    public float waitTime;

    [TextArea]
    [Header("Without protocol")]
    public string URL;

    #endregion

    #region Private Variables

    private Coroutine activeCoroutine;

    #endregion

    #region Methods

    protected override void PreInitialization()
    {
        base.PreInitialization();

        Button myBtn = GetComponent<Button>();
        if (myBtn == null)
        {
            Debug.LogError($"{this.GetType().Name} has no button component, please check and fix it\n");
            return;
        }

        myBtn.onClick.AddListener(
            delegate
            {
                // Clicks made during the wait are ignored, so one press opens the page once.
                if (activeCoroutine != null)
                {
                    return;
                }
                activeCoroutine = StartCoroutine(OpenUrlCO());
            }
        );
    }

    private IEnumerator OpenUrlCO()
    {
        yield return new WaitForSeconds(waitTime);
        // Cleared before opening, so the next click starts a new wait.
        activeCoroutine = null;
        Application.OpenURL("http://" + URL);
    }

    #endregion
}
