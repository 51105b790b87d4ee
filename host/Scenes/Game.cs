using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Scene Game: not built yet.
    /// </summary>
    public static void Game()
    {
    }
}
