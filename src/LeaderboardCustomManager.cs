/*
 * Handles an online leaderboard screen and score reporting. On initialization it wires a settings
 * button and a back button. Then, if the device is online, game services are initialized and the
 * level check passes, it sums local level scores, loads the player's remote score and reports the
 * local total only when it is higher. Opening the leaderboard falls back to an alert panel while
 * offline, or starts game services if they are not initialized yet. The alert panel blocks
 * raycasts while shown, and its settings button opens the Android system settings.
 */
using UnityEngine;
using Package.CustomLibrary;
using Package.EventManager.Implementation.ServerPattern;
using UnityEngine.UI;
using EasyMobile;

public class LeaderboardCustomManager : BaseMonoBehaviour
{
    public Repo repo;

    [System.Serializable]
    public class Repo
    {
        public CanvasGroup myCanvasGroup;
        public Button settingsBtn;
        public Button backBtn;
    }

    #region Zone of behaviours
    protected override void AddEvents()
    {
        base.AddEvents();

        EventManager.ServerPattern.AddEvent(LeaderboardCustomTopics.OpenLeaderboardUI);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.ServerPattern.AddListener(LeaderboardCustomTopics.OpenLeaderboardUI, CheckConnectionAndOpenPanel);
    } 
    #endregion

    protected override void Initialization()
    {
        repo.settingsBtn.onClick.AddListener(OpenSettings);

        // The back button only closes the alert panel that ManagePanel(true) opens.
        repo.backBtn.onClick.AddListener(() => ManagePanel(false));

        // Check for active internet connection. If none, abort.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log($"Connection lost\n");
            return;
        }

        // If user is not authenticated yet, abort.
        if (!GameServices.IsInitialized())
        {
            Debug.Log($"Player is not authenticated, cannot report your score\n");
            return;
        }

        PermanentData permanentData = EventManager.ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData);

        //if player has not unlocked all scenes
        if (permanentData.LastLevelUnlocked.Equals(permanentData.ScoreLevels.Length - 2))
        {
            Debug.Log($"Not all levels have been completed, cannot report player score\n");
            return;
        }

        //obtain total score
        long totalScore = GetTotalScore();

        // Retrieve remote total accumulated score. It comes back after this call has returned, so
        // the comparison and the report run in its callback; a null score means none was reported.
        GameServices.LoadLocalUserScore(GetLeaderboardName(), (_message, remoteTotalScore) =>
        {
            Debug.Log($"[REMOTE] Message: {_message}\n{remoteTotalScore?.userID} score: {remoteTotalScore?.value}");

            // Example: a local total of 1200 against a remote value of 1000 goes on to report;
            // against a remote value of 1200 or more it stops.
            if (remoteTotalScore != null)
            {
                // If localCachce.totalscore score is less than or equal to remoteTotalScore, abort
                if (totalScore <= remoteTotalScore.value)
                {
                    Debug.Log($"There is no new best score, don't report your score\n");
                    return;
                }
            }
            else
            {
                Debug.Log($"You never report any score, it is the first.\n");
            }


            // If all conditions are met, report the new score to the leaderboard.
            GameServices.ReportScore(totalScore, GetLeaderboardName(), (_value) =>
            {
                // The report's result comes back later too: only true counts as success.
                if (!_value)
                {
                    Debug.Log($"Error reporting your score, check your connection\n");
                    return;
                }

                Debug.Log($"Your score has been successfully reported\n");
            });

            // Logged right after the report is requested, before its result callback runs.
            Debug.Log($"New total score! Reporting your score...\n");
        });
    }

    void CheckConnectionAndOpenPanel()
    {
        // Offline, the alert panel is shown instead. Online but with services not initialized,
        // Init is called and this call does not show the leaderboard.
        if (Application.internetReachability == NetworkReachability.NotReachable)
            ManagePanel(true);
        else
        {
            if (GameServices.IsInitialized())
                GameServices.ShowLeaderboardUI(GetLeaderboardName());
            else
                GameServices.Init();
        }
    }

    string GetLeaderboardName()
    {
        return "Leaderboard-Score-ASMA-Game-Over";
    }

    void ManagePanel(bool _statusTarget)
    {
        // The buttons are set to the opposite of the target now, and to the target after the same
        // 0.2 seconds the fade uses.
        repo.backBtn.interactable = !_statusTarget;
        repo.settingsBtn.interactable = !_statusTarget;

        if (_statusTarget)
        {
            Debug.Log($"Connection lost, alert panel opened\n");
            UtilitiesUI.Activate(repo.myCanvasGroup, 0.2f);
            // Raycasts are blocked while the alert is up and released when it closes.
            EventManager.ServerPattern.Invoke(BlockRaycastTopics.Block);
        }
        else
        {
            UtilitiesUI.ObjectDeactivation(repo.myCanvasGroup, 0, 0.2f);
            EventManager.ServerPattern.Invoke(BlockRaycastTopics.Disable);
        }

        UtilitiesGen.CallMethod(0.2f, () =>
        {
            repo.backBtn.interactable = _statusTarget;
            repo.settingsBtn.interactable = _statusTarget;
        });
    }

    long GetTotalScore()
    {
        // Levels marked -1 are skipped, so {50, -1, 30} gives 80; the sum is built in an int and
        // widened to long on return.
        int totalScore = 0;

        int[] levelsScores = EventManager.ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).ScoreLevels;
        foreach (var item in levelsScores)
        {
            if (item == -1) continue;

            totalScore += item;
        }

        return totalScore;
    }

    void OpenSettings()
    {
        // Goes through Unity's Java bridge: it takes the current activity from UnityPlayer and
        // starts an intent with the system settings action. Each using block disposes its Java
        // object reference.
        using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using(AndroidJavaObject activity = unity.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using(AndroidJavaObject settingsIntent = new AndroidJavaObject("android.content.Intent", new object[] {"android.settings.SETTINGS"}))
                {
                    activity.Call("startActivity", settingsIntent);
                }
            }
        }
    }
}
