/*
 * Shows or hides one panel in response to two event-bus topics, registering both topics before
 * subscribing listeners that set the panel's active state.
 */
using Package;
using UnityEngine;

public class BlockRaycastPanelManager : BaseMonoBehaviour
{
    #region Fields
    public GameObject panel;
    #endregion

    protected override void AddEvents()
    {
        base.AddEvents();
        EventManager.ServerPattern.AddEvent(BlockRaycastTopics.Block, TopicType.Event);
        EventManager.ServerPattern.AddEvent(BlockRaycastTopics.Disable, TopicType.Event);
    }
    protected override void AddListeners()
    {
        base.AddListeners();
        // Block activates the panel and Disable deactivates it; raising the same topic twice
        // leaves the panel as it is.
        EventManager.ServerPattern.AddListener(BlockRaycastTopics.Block, delegate { panel.SetActive(true); });
        EventManager.ServerPattern.AddListener(BlockRaycastTopics.Disable, delegate { panel.SetActive(false); });
    }
}
