/*
 * Asset listing a front and a back sprite per level, made from the Create menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "MaxDatabase", menuName = "Max scriptable")]
public class MaxDatabase : ScriptableObject
{
    [System.Serializable]
    public class MaxClass
    {
        public Sprite front;
        public Sprite back;
    }
    public MaxClass[] levels;
}
