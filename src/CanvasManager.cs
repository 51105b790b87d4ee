/*
 * Exposes the assigned CanvasScaler's reference resolution as a Vector2 function topic, declared
 * in AddEvents and answered in AddListeners.
 */
using Package.EventManager.Implementation.ServerPattern;
using UnityEngine;
using UnityEngine.UI;

public class CanvasManager : BaseMonoBehaviour
{
    [SerializeField]
    private CanvasScaler myCanvasScaler;


    protected override void PreInitialization()
    {
        base.PreInitialization();

        if (this.myCanvasScaler == null)
            Debug.LogError(this.GetType().Name + " has an empty reference\n");
    }

    protected override void AddEvents()
    {
        base.AddEvents();

        Package.EventManager.ServerPattern.AddEvent<Vector2>(CanvasTopics.GetReferenceResolution, TopicType.Function);

    }

    protected override void AddListeners()
    {
        base.AddListeners();

        Package.EventManager.ServerPattern.AddListener<Vector2>(CanvasTopics.GetReferenceResolution,
            delegate
            {
                // The scaler is read on each invocation, so callers see its current reference
                // resolution rather than a value captured at registration.
                return myCanvasScaler.referenceResolution;
            });


    }
}
