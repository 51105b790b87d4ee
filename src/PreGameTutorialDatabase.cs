/*
 * An asset created from the Inspector that holds, for each level, an ordered list of tutorial
 * panels, each pairing a sprite with a description.
 */
using UnityEngine;
using System;

[CreateAssetMenu(fileName = "PreGameTutorialDatabase", menuName = "Pre game tutorial scriptable")]

public class PreGameTutorialDatabase : ScriptableObject
{
    public PreGameTutorialLevels[] levels;

    [Serializable]
    public class PreGameTutorialLevels
    {
        public PreGameTutorialClass[] panels;
    }
    
    [Serializable]
    public class PreGameTutorialClass
    {
        public Sprite sprite;
        [TextArea] public string description;
    }
}
