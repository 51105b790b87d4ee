/*
 * Shows and hides a pair of input fields through two event-bus topics. Showing hands both fields
 * to the dialogue panel as the condition for its next button, then fades the group in after 0.3
 * seconds. Both fades use the fade time the dialogue panel reports.
 */
using UnityEngine;
using UnityEngine.UI;
using Package.CustomLibrary;
using Package.EventManager.Implementation.ServerPattern;

public class NameInputFieldsManager : BaseMonoBehaviour
{
    public CanvasGroup canvasGroup;
    public InputField nameInputField;
    public InputField birthDateText;

    protected override void PreInitialization()
    {
        base.PreInitialization();

        // The component on this object always replaces any inspector value, and a missing one is
        // only logged.
        canvasGroup = GetComponent<CanvasGroup>();

        if(canvasGroup == null)
        {
            Debug.LogError($"CanvasGroup public reference of '{this.GetType().Name}' is null, please fix it\n");
        }
    }

    protected override void AddEvents()
    {
        base.AddEvents();

        EventManager.ServerPattern.AddEvent(NameInputFieldsTopics.ShowFields);
        EventManager.ServerPattern.AddEvent(NameInputFieldsTopics.HideFields);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.ServerPattern.AddListener(NameInputFieldsTopics.ShowFields, ShowFields);
        EventManager.ServerPattern.AddListener(NameInputFieldsTopics.HideFields, HideFields);
    }

    void ShowFields()
    {
        // The order matters: the dialogue panel checks index 0 for length 3 and index 1 for length
        // 4.
        EventManager.ServerPattern.Invoke<InputField[]>(DialoguePanelTopics.AddInputFielsdValidationAsCondition, new InputField[] { nameInputField, birthDateText });

        UtilitiesGen.CallMethod(0.3f, () =>
        {
            UtilitiesUI.Activate(canvasGroup, EventManager.ServerPattern.Invoke<float>(DialoguePanelTopics.GetFadeTime));
        });

    }

    void HideFields()
    {
        UtilitiesUI.ObjectDeactivation(canvasGroup, 0, EventManager.ServerPattern.Invoke<float>(DialoguePanelTopics.GetFadeTime));
    }
}
