using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Scene Intro: not built yet.
    /// </summary>
    public static void Intro()
    {
    }
}
