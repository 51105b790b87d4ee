/*
 * Sets the background image when the scene starts, picking the sprite for the current level from
 * the database.
 */
using Package.EventManager.Implementation.ServerPattern;
using UnityEngine;
using UnityEngine.UI;

public class GameBackgroundManager : MonoBehaviour {
    #region CORE
    public GameBackgroundDatabase database;
    public Image backgroundImage;


    #region UNITY METHODS
    void Start() {
        // currentLevel is used directly as an array index, so it must be in range of
        // database.backgrounds.
        backgroundImage.sprite = database.backgrounds[Package.EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel];
    }
    #endregion
    #endregion
}
