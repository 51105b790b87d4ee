/*
 * Asset listing dialogue texts, each paired with a count of correct answers, creatable from
 * Unity's asset menu.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "SylabexDatabase", menuName = "Sylabex scriptable")]
public class CorrectAnswersSylabexDatabase : ScriptableObject
{
    [System.Serializable]
    public class CorrectAnswerDialogue
    {
        public int correctAnswers;
        [TextArea] public string dialouge;
    }
    public CorrectAnswerDialogue[] sylabexAnswers;


}
