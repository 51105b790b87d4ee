using UnityEngine;

/// <summary>
/// Keeps the game object alive across scene loads
/// </summary>
public class DoNotDestroy : MonoBehaviour
{
    #region Unity Methods

    private void Awake()
    {
        // Works only on root objects, and nothing checks for an existing copy, so reloading this
        // scene adds another.
        DontDestroyOnLoad(gameObject);
    }

    #endregion
}
