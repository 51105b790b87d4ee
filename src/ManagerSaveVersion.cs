using Package.EventManager;

/// <summary>
/// Contains save version and get/set method
/// </summary>
public class ManagerSaveVersion : BaseMonoBehaviour
{
    #region Variables

    /// <summary>
    /// Current save version
    /// </summary>
    [NotEditableOnInspector]
    public int saveVersion;

    #endregion

    #region Protected Methods

    /// <summary>
    /// Adds event
    /// </summary>
    protected override void AddEvents()
    {
        // Set is registered as an event taking an int and Get as a function returning one; both
        // topics are persistent.
        base.AddEvents();

        //Set functions
        ServerPattern.AddEvent<int>(SaveVersionTopics.SetSaveVersion, TopicType.Event, isPersistent: true);

        //Get functions
        ServerPattern.AddEvent<int>(SaveVersionTopics.GetSaveVersion, TopicType.Function, isPersistent: true);
    }

    /// <summary>
    /// Adds listener
    /// </summary>
    protected override void AddListeners()
    {
        base.AddListeners();

        //Set save version
        ServerPattern.AddListener<int>(SaveVersionTopics.SetSaveVersion, (_version =>
        {
            // Any int is stored as given, with no check against the current value.
            saveVersion = _version;
        }));

        //Get save version
        ServerPattern.AddListener<int>(SaveVersionTopics.GetSaveVersion, () =>
        {
            // Gives 0 until a Set arrives, unless a value was saved on the component in the scene.
            return saveVersion;
        });
    }

    #endregion
}
