using UnityEngine;


/// <summary>
/// Holds the saved progress and the per-session values together so one object can be handed out
/// through the event system.
/// </summary>
[System.Serializable]
public class GameData
{
    //Saved between sessions, loaded by the PlayerData Script
    public PermanentData permanentData;
    //They do change, and can be changed in-game
    public TemporaryData temporaryData;
    public GameData()
    {
        //The permanentData is initialized in PlayerData Script, since we need paths and all
        this.temporaryData = new TemporaryData();
    }
}

[System.Serializable]
public class PermanentData
{
    [SerializeField]
    private bool introIsCompleted;
    /// <summary>
    /// Every setter here raises SaveData, so each single assignment writes the whole permanent data
    /// to disk.
    /// </summary>
    public bool IntroIsCompleted { 
        get{ return introIsCompleted;}
        set
        {
            introIsCompleted = value;
            Package.EventManager.ServerPattern.Invoke(PlayerDataTopics.SaveData);
        }
    }
    [SerializeField]
    private string playerName;
    public string PlayerName { 
        get { return playerName;}
        set
        {
            playerName = value;
            Package.EventManager.ServerPattern.Invoke(PlayerDataTopics.SaveData);
        }
    }

    [SerializeField]
    private int lastLevelUnlocked;  //0-based, keeps track of the maximum level done by the player

    public int LastLevelUnlocked { 
        get { return lastLevelUnlocked; } 
        // Assigning even the same value still saves and logs.
        set { 
            lastLevelUnlocked = value;
            Package.EventManager.ServerPattern.Invoke(PlayerDataTopics.SaveData);
            Debug.Log("NEW: Last level unlocked is " + lastLevelUnlocked + "\n");
         }
    }

    [SerializeField]
    private int[] scoreLevels;
    /// <summary>
    /// Saving happens only when the array is replaced; writing into an element of the returned
    /// array changes the data without raising SaveData.
    /// </summary>
    public int[] ScoreLevels {
        get { return scoreLevels;}
        set { 
            scoreLevels = value;
            Package.EventManager.ServerPattern.Invoke(PlayerDataTopics.SaveData);
        }

    }

    [SerializeField]
    private bool[] surveysCompleted;
    /// <summary>
    /// Same as ScoreLevels: only assigning a new array triggers a save, element writes do not.
    /// </summary>
    public bool[] SurveysCompleted {
        get { return surveysCompleted;}
        set { 
            surveysCompleted = value;
            Package.EventManager.ServerPattern.Invoke(PlayerDataTopics.SaveData);
        }

    }

    [SerializeField]
    private bool lastLevelClicked; //When the player getts into the last level, when the last level scene gets loaded this boolean
                                //will be set to true, telling the PlayerData that he clicked on the last level button
    public bool LastLevelClicked
    {
        get { return lastLevelClicked; }
        set
        {
            lastLevelClicked = value;
            Package.EventManager.ServerPattern.Invoke(PlayerDataTopics.SaveData);
        }
    }



}

[System.Serializable]
public class TemporaryData
{
    //They either update frequently, or are not to be kept even when the game(the app) is closed
    //In other words, everythings that is not saved is in the temporary data
    public int currentLevel;  //0-based
    public int gameSceneScore;
    public TemporaryData()
    {
    }
}
