using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Scene GameMenu: not built yet.
    /// </summary>
    public static void GameMenu()
    {
    }
}
