using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Scene PreLevel: not built yet.
    /// </summary>
    public static void PreLevel()
    {
    }
}
