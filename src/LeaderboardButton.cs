/*
 * Makes the attached Button raise the open-leaderboard topic on click; if no Button is attached,
 * it logs and registers nothing.
 */
using Package;
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardButton : MonoBehaviour
{
    void Awake()
    {
        Button myButton = GetComponent<Button>();
        if(myButton == null)
        {
            Debug.Log(GetType().Name + " has no button component\n");
            return;
        }

        myButton.onClick.AddListener(() => EventManager.ServerPattern.Invoke(LeaderboardCustomTopics.OpenLeaderboardUI));
    }
}
