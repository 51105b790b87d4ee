using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Scene Survey: not built yet.
    /// </summary>
    public static void Survey()
    {
    }
}
