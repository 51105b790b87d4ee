/*
 * Fills a text in Awake with one stored level score per line.
 */
using UnityEngine;
using Package.CustomLibrary;
using UnityEngine.UI;

public class LevelsScoreManager : MonoBehaviour
{
    [SerializeField] Text myText;

    private void Awake()
    {
        int[] scoreLevel = EventManager.ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).ScoreLevels;

        myText.text = string.Empty;
        for (int i = 0; i < scoreLevel.Length; i++)
        {
            // -1 shows as "-", and no newline follows the last entry, so {10, -1, 5} gives three
            // lines: 10, -, 5.
            myText.text +=   scoreLevel[i].Equals(-1) ? "-" : scoreLevel[i].ToString();
            if (!i.Equals(scoreLevel.Length - 1))
            {
                myText.text += "\n";
            }
        }
    }
}
