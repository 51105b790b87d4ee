using UnityEngine;

/// <summary>
/// Base of the scripts that talk through ServerPattern: on Awake it prepares the object, registers its
/// topics, attaches its listeners and then initializes, in this order.
/// </summary>
public class BaseMonoBehaviour : MonoBehaviour
{
    private void Awake()
    {
        PreInitialization();
        AddEvents();
        AddListeners();
        Initialization();
    }

    protected virtual void PreInitialization() { }

    protected virtual void AddEvents() { }

    protected virtual void AddListeners() { }

    protected virtual void Initialization() { }
}
