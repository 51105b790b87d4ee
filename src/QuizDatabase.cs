/*
 * ScriptableObject asset, created from the asset menu, that holds quiz questions, each with its
 * answers flagged as correct or not.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "QuizDatabase_", menuName = "Quiz scriptable")]
public class QuizDatabase : ScriptableObject
{
    public AllQuizAnswers[] quiz;

    [System.Serializable]
    public class AllQuizAnswers
    {
        [TextArea] public string question;
        public QuizAnswer[] answers;
    }

    [System.Serializable]
    public class QuizAnswer
    {
        [TextArea] public string answer;
        public bool isCorrect;
    }
}
