/*
 * Asset holding, per level, an ordered array of panels; each panel has a type, dialogue text that
 * may contain $NAME, and a speaking character.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(fileName = "PreLevelsDatabase", menuName = "Pre-levels scriptable")]
public class PreLevelsDatabase : ScriptableObject
{
    [System.Serializable]
    public class PreLevelClass
    {
        public AbstractPanelType panelType;

        [TextArea] public string dialogueContent;
        public CharacterId character;
    }

    [System.Serializable]
    public class AllPreLevelClasses
    {
        public PreLevelClass[] panels;
    }
    public AllPreLevelClasses[] levels;
}
