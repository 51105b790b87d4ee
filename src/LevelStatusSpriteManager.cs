/*
 * Serves the unlocked and locked level sprites through two event-bus topics whose listeners return
 * the assigned sprites on request.
 */
using UnityEngine;
using Package.CustomLibrary;
using Package.EventManager.Implementation.ServerPattern;

public class LevelStatusSpriteManager : BaseMonoBehaviour
{
    public Sprite unlocked;
    public Sprite locked;

    protected override void PreInitialization()
    {
        base.PreInitialization();

        // A missing sprite is only logged; the topics are still registered and return null for it.
        if (unlocked == null || locked == null)
        {
            Debug.LogError($"{this.GetType().Name} has an empty reference\n");
        }
    }

    protected override void AddEvents()
    {
        base.AddEvents();

        EventManager.ServerPattern.AddEvent<Sprite>(LevelStatusSpriteTopics.GetUnlockedSprite);
        EventManager.ServerPattern.AddEvent<Sprite>(LevelStatusSpriteTopics.GetLockedSprite);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        // The lambdas read the fields on each request, so callers get whatever sprite is assigned
        // at that moment.
        EventManager.ServerPattern.AddListener(LevelStatusSpriteTopics.GetUnlockedSprite, new CustomFunction<Sprite>(
            () =>
            {
                return this.unlocked;
            }));

        EventManager.ServerPattern.AddListener(LevelStatusSpriteTopics.GetLockedSprite, new CustomFunction<Sprite>(
            () =>
            {
                return this.locked;
            }));
    }
}
