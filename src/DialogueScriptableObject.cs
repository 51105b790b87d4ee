/*
 * Asset holding an ordered list of dialogue lines, each with multi-line text, a character sprite
 * and a flag for an input-field panel.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "IntroDatabase", menuName = "Intro dialogues scriptable")]
public class DialogueScriptableObject : ScriptableObject
{
    public Sequence[] sequences;

    [Serializable]
    public class Sequence
    {
        [TextArea]
        public string dialogue;
        public Sprite sprite;
        public bool inputFieldPanel;
    }
}
