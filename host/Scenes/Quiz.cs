using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Scene Quiz: not built yet.
    /// </summary>
    public static void Quiz()
    {
    }
}
