/*
 * Registers the FadeOut topic in AddEvents and attaches its listener in AddListeners; Awake calls
 * them in that order, so the topic exists before Attach looks it up.
 */
using Package.CustomLibrary;
using Package.EventManager;
using UnityEngine;

/// <summary>
/// The black panel over the first scene, hidden by FadeOut.
/// </summary>
public class SwitchSceneFadeManager : BaseMonoBehaviour
{
    public CanvasGroup myCanvasGroup;

    protected override void AddEvents()
    {
        base.AddEvents();

        ServerPattern.AddEvent(SwitchSceneFadeTopics.FadeOut, TopicType.Event);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        // ObjectDeactivation stops the panel taking input at once, then fades it out over
        // FADEOUTBLACKPANEL seconds.
        ServerPattern.AddListener(SwitchSceneFadeTopics.FadeOut, () => { UtilitiesUI.ObjectDeactivation(myCanvasGroup, 0, ConstantValues.FADEOUTBLACKPANEL); });
    }
}
