/*
 * Asset, made from the editor's Create menu, that holds an array of background sprites.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "GameBackgroundDatabase", menuName = "Game background scriptable")]
public class GameBackgroundDatabase : ScriptableObject {
    public Sprite[] backgrounds;
}
