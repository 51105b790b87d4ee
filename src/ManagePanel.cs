/*
 * Turns one Button into a trigger for a list of CanvasGroup fades. PreInitialization adds one
 * click listener per action, and each listener disables the button and starts an activate or
 * deactivate coroutine. Each coroutine waits on its fade routine. It then re-enables the button
 * only if its own fade time equals the longest in the list, so the button comes back when the
 * longest action ends.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Package.CustomLibrary;
using UnityEngine.UI;


public class ManagePanel : BaseMonoBehaviour
{
    #region Enum

    public enum ManagePanelType
    {
        Activate,
        Deactivate
    }

    #endregion

    #region ClassOfAction
    [System.Serializable]
    public class ActionToDoClass
    {
        public ManagePanelType type;

        [Range(0, 1)]
        public float fadeTime;
        public CanvasGroup canvasGroup;
    }
    #endregion

    #region Public Variables

    /// <summary>
    /// Actions to do
    /// </summary>
    public ActionToDoClass[] actions;

    #endregion

    #region Private Variables

    private Button myButton;

    #endregion

    #region Methods

    protected override void PreInitialization()
    {
        base.PreInitialization();

        myButton = GetComponent<Button>();
        if (myButton == null)
        {
            Debug.LogError($"'{gameObject.name}' has no button component, please check and fix it\n");
            return;
        }

        // A null canvasGroup ends the loop, so actions before it keep their listeners and those
        // after it get none.
        for (int i = 0; i < actions.Length; i++)
        {
            if (actions[i].canvasGroup == null)
            {
                Debug.LogError($"'{this.GetType().Name} has an empty public reference, please check and fix it\n");
                return;
            }

            // The copy gives each delegate its own index; capturing the loop variable directly
            // would make every delegate read its final value, actions.Length, which is out of
            // range.
            int temp_i = i;
            if (actions[i].type.Equals(ManagePanelType.Activate))
            {
                myButton.onClick.AddListener(
                    delegate
                    {
                        // The button stays disabled until its fade ends; with several actions, until
                        // the longest one ends.
                        myButton.interactable = false;
                        StartCoroutine(ActivateCO(actions[temp_i].canvasGroup, actions[temp_i].fadeTime));
                    }
                );
            }
            else
            {
                myButton.onClick.AddListener(
                    delegate
                    {
                        myButton.interactable = false;
                        StartCoroutine(DeactivateCO(actions[temp_i].canvasGroup, actions[temp_i].fadeTime));
                    }
                );
            }
        }
    }

    private IEnumerator ActivateCO(CanvasGroup _canvasGroup, float _fadeTime)
    {
        yield return _canvasGroup.Activate(_fadeTime);
        // Example: with fade times 0.3 and 0.8, only the 0.8 action re-enables the button; with
        // two equal maxima, both set it.
        if (_fadeTime >= actions.Max(_action => _action.fadeTime))
            myButton.interactable = true;
    }

    private IEnumerator DeactivateCO(CanvasGroup _canvasGroup, float _fadeTime)
    {
        yield return _canvasGroup.ObjectDeactivation(0f, _fadeTime);
        if (_fadeTime >= actions.Max(_action => _action.fadeTime))
            myButton.interactable = true;
    }

    #endregion
}
