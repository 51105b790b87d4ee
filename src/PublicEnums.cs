/// <summary>
/// Structure of panels (Dialogue and Information)
/// </summary>
public enum AbstractPanelType
{
    /// <summary>
    /// Dialogue panel reference by name
    /// </summary>
    DialoguePanel,

    /// <summary>
    /// Information panel reference by name
    /// </summary>
    InformationPanel,

    /// <summary>
    /// None reference by name
    /// </summary>
    None
}

/// <summary>
/// Topics for getting particles' sprites
/// </summary>
public enum AllParticlesTopics
{
    /// <summary>
    /// Returns the current GOOD particle sprite
    /// Param: Scripts.Utility.GameParticleName
    /// Return: Sprite
    /// </summary>
    GetCurrentGoodParticleSprite,

    /// <summary>
    /// Returns the current BAD particle sprite
    /// Param: Scripts.Utility.GameParticleName
    /// Return: Sprite
    /// </summary>
    GetCurrentBadParticleSprite,

    /// <summary>
    /// Returns a specific particle sprite
    /// Param: Scripts.Utility.GameParticleName
    /// Return: Sprite
    /// </summary>
    GetSpecificParticleSprite,

    /// <summary>
    /// Returns the current GOOD particle name
    /// Param: Scripts.Utility.GameParticleName
    /// Return: Sprite
    /// </summary>
    GetCurrentGoodParticleName,

    /// <summary>
    /// Returns the current BAD particle name
    /// Param: Scripts.Utility.GameParticleName
    /// Return: Sprite
    /// </summary>
    GetCurrentBadParticleName
}

/// <summary>
/// Topics for getting the animation curves
/// </summary>
public enum AnimationCurveTopics
{
    /// <summary>
    /// Return the required animation curve
    /// @Param: Scripts.Utility.Curve
    /// Return: AnimationCurve
    /// </summary>
    GetAnimationCurveRequest
}

/// <summary>
/// These topic lists are keys for ServerPattern; each topic's parameter and return types are fixed
/// where it is registered with AddEvent, not here.
/// </summary>
public enum AnswerTopics
{
    ChangeAnswer_,
    ChangeColor_,
    ResetImage_,
    ManageInteraction_
}

/// <summary>
/// Explicit numbers pin each clip name to its value, since Unity stores enum fields such as
/// SoundButton.clip as integers. A new member needs a new number, not a reused one.
/// </summary>
public enum AudioClipName
{
    /// <summary>
    /// None is -1, so an unset AudioClipName field reads as Gameplay, the 0 value, not None.
    /// </summary>
    None = -1,
    Gameplay = 0,
    IntroMenu = 1,
    Quiz = 2,
    Screenshot = 3,
    Button = 4,
    CorrectAnswer = 5,
    Tap = 6,
    Time = 7,
    WrongAnswer = 8
}
/// <summary>
/// Topics for block raycast system
/// </summary>
public enum BlockRaycastTopics
{
    /// <summary>
    /// Block all the interactions
    /// Param: CanvasGroup canvasGroup
    /// </summary>
    Block,

    /// <summary>
    /// Disable interactions
    /// Param: CanvasGroup canvasGroup
    /// </summary>
    Disable
}
public enum CanvasTopics
{
    GetReferenceResolution
}

/// <summary>
/// Values count from 0 in declaration order; inserting a member renumbers everything after it,
/// including values already stored as integers.
/// </summary>
public enum CharacterId
{
    Lombardi,
    Camiciottoli,
    Sylabexni,
    DiSilvio,
    Max
}

/// <summary>
/// Topics for level Management
/// </summary>
public enum CountdownTopics
{
    /// <summary>
    /// Start the level
    /// </summary>
    Start,
}

/// <summary>
/// Animation curve reference by name
/// </summary>
public enum Curve
{
    /// <summary>
    /// An unset Curve field means Linear, the 0 value.
    /// </summary>
    Linear,
    EaseIn,
    EaseOut,
    EaseInOut
}


/// <summary>
/// Topics to modify the DardIcon
/// </summary>
public enum DardTopics
{
    /// <summary>
    /// Increases the dard icon
    /// Param: int
    /// </summary>
    Increase,

    /// <summary>
    /// Decreases the dard icon
    /// Param: int
    /// </summary>
    Decrease
}
public enum DialoguePanelTopics
{
    ShowNewPanel,
    GetFadeTime,
    ResetButtonListener,
    AddInputFielsdValidationAsCondition,
    DisableButton

}
public enum DoctorsTopics
{
    GetSprite,
}

/// <summary>
/// A const string is copied into calling code at compile time, so code built against an older value
/// keeps that value.
/// </summary>
public static class EM_GPGSIds
{
    public const string leaderboard_leaderboardscoreasmagameover = "LEADERBOARD_ID_PLACEHOLDER";
}

/// <summary>
/// File name, used in the save system
/// </summary>
public enum FileName
{
    /// <summary>
    /// With a single member, every unset FileName is GameData.
    /// </summary>
    GameData
}

/// <summary>
/// Topics for game manager
/// </summary>
public enum GameManagerTopics
{
    /// <summary>
    /// Start the game
    /// Param: PlayData playData
    /// </summary>
    StartGame
}
/// <summary>
/// Topics for game over panel
/// </summary>
public enum GameOverTopics
{
    /// <summary>
    /// Open game over panel
    /// </summary>
    OpenPanel
}
/// <summary>
/// Name for each particle
/// </summary>
public enum GameParticleName
{
    /// <summary>
    /// None sits last, at 10, so an unset field reads as Pollen rather than None. Adding a particle
    /// before None moves None's number.
    /// </summary>
    Pollen,
    Oxygen,
    JunkFood,
    HealthyFood,
    Smog,
    Water,
    Smoke,
    Sport,
    MeBad,
    MeGood,
    None
}

/// <summary>
/// Topics for Health Points Class
/// </summary>
public enum HpTopics
{
    /// <summary>
    /// Decrease the health points
    /// </summary>
    Decrease,

    /// <summary>
    /// Reset the health points
    /// </summary>
    ResetHp
}


/// <summary>
/// Interface to be inherited if the object is going to be pooled
/// </summary>
public interface IPooledObject
{
    void OnObjectSpawn();
}

/// <summary>
/// Topics for leaderboard custom
/// </summary>
public enum LeaderboardCustomTopics
{
    /// <summary>
    /// Open Leaderboard UI
    /// </summary>
    OpenLeaderboardUI
}
/// <summary>
/// Topics for level completed panel
/// </summary>
public enum LevelCompletedTopics
{
    /// <summary>
    /// Open level completed panel
    /// </summary>
    OpenPanel,
    /// <summary>
    /// Set the counter of taken gp's during the quiz phase
    /// </summary>
    SetSuccessBadParticleCounter,
    /// <summary>
    /// Set the counter of not taken bp's during the quiz phase
    /// </summary>
    SetFailBadParticleCounter,
    /// <summary>
    /// Set the counter of not taken gp's during the quiz phase
    /// </summary>
    SetFailGoodParticleCounter,
    /// <summary>
    /// Set the continue button from the appeared panel qhen taken time is 0 to level completed
    /// </summary>
    SetContinueCounter
}

/// <summary>
/// Topics for level status sprites - locked and unlocked
/// </summary>
public enum LevelStatusSpriteTopics
{
    /// <summary>
    /// Returns the unlocked sprite
    /// Return: Sprite
    /// </summary>
    GetUnlockedSprite,

    /// <summary>
    /// Returns the locked sprite
    /// Return: Sprite
    /// </summary>
    GetLockedSprite
}

/// <summary>
/// Level names, used in the map
/// </summary>
public enum MapLevelName
{
    /// <summary>
    /// None is -1 and Nose is 0, so an unset field means Nose, not None. The levels count up from
    /// there: Brain is 4.
    /// </summary>
    None = -1,
    Nose,
    Mouth,
    Throat,
    Lungs,
    Brain
}

/// <summary>
/// Topics for get Max's sprite
/// </summary>
public enum MaxTopics
{
    /// <summary>
    /// Returns both front and back sprite
    /// Return: Array of Sprite
    /// </summary>
    GetSprite,

    /// <summary>
    /// Returns front sprite
    /// Return: Sprite
    /// </summary>
    GetFrontSprite,

    /// <summary>
    /// Returns back sprite
    /// Return: Sprite
    /// </summary>
    GetBackSprite
}

/// <summary>
/// Topics for input field's management
/// </summary>
public enum NameInputFieldsTopics
{
    /// <summary>
    /// Set active true
    /// </summary>
    ShowFields,

    /// <summary>
    /// Set active false
    /// </summary>
    HideFields
}

/// <summary>
/// Tags for several type of pooled objects
/// </summary>
public enum ObjectPoolerTag
{
    /// <summary>
    /// As with MapLevelName, None is -1, so an unset tag means GoodParticle.
    /// </summary>
    None = -1,
    GoodParticle,
    BadParticle,
    Explosion
}

/// <summary>
/// Pooler Topics, internal use
/// </summary>
public enum ObjectPoolerTopics
{
    /// <summary>
    /// Add a pool
    /// Param: UnityEvent needParticle -> Pass if you are interested in the transform's position that uses the Path Generator for spawning (useful for GP and BP)
    /// Param: Pool pool -> Reference to the properties of the new pool
    /// </summary>
    Add,

    /// <summary>
    /// Spawns an object
    /// Param: ObjectPoolerTag tag -> Tag name to refer to
    /// Param: Vector3 position -> World position
    /// Param: Quaternion rotation
    /// Return: GameObject -> Object spawned
    /// </summary>
    Spawn,

    /// <summary>
    /// Initialize a pool
    /// </summary>
    Initialize,

    /// <summary>
    /// Returns the pooled object's rect
    /// Return: [0] Width, [1] Height
    /// </summary>
    GetFirstObjectRect,

    /// <summary>
    /// Hide the particle system
    /// </summary>
    Hide,

    /// <summary>
    /// Set the width and height for each pooled object spawned
    /// Param: [0] Width , [1] Height
    /// </summary>
    SetPooledObjectSize
}
/// <summary>
/// Topics for particles information
/// </summary>
public enum ParticleInformationTopics
{
    ShowGameParticleInformation
}

/// <summary>
/// Topics for path generator
/// </summary>
public enum PathGeneratorTopics
{
    GetCurrentParticlePath
}

/// <summary>
/// Topics for pause management
/// </summary>
public enum PauseTopics
{
    /// <summary>
    /// Returns the bool value (if the game is paused or not)
    /// Return: bool
    /// </summary>
    GetIsPausedValue,

    /// <summary>
    /// Sets the pause
    /// Param: bool isPausedValue (bool -> isPausedValue)
    /// </summary>
    SetPause,

    /// <summary>
    /// Sets the possibility to put on pause or not trough the pause button
    /// Param: bool isInteractable (bool -> isInteractableValue, true -> Can put pause and call the panel, false -> Cannot put pause neither the panel)
    /// </summary>
    SetPauseButtonInteraction
}

/// <summary>
/// Topics for PlayersDataManager
/// </summary>
public enum PlayerDataTopics
{
    /// <summary>
    /// Saves player data
    /// </summary>
    SaveData,

    /// <summary>
    /// Returns GameData object
    /// Return: GameData
    /// </summary>
    GetGameData,

    /// <summary>
    /// Returns PermanentData object
    /// Return: PermanentData
    /// </summary>
    GetPermanentData,

    /// <summary>
    /// Returns TemporaryData object
    /// Return: TemporaryData
    /// </summary>
    GetTemporaryData
}

/// <summary>
/// Topics for pre-game tutorial management
/// </summary>
public enum PreGameTutorialTopics
{
    /// <summary>
    /// Start the dialogues sequence for preparing the current level
    /// </summary>
    StartSequence
}
/// <summary>
/// Topics for return choosen sprite for each quiz button
/// </summary>
public enum QuizButtonsSpriteTopics
{
    GetSprite,
    GetDefaultSprite
}

/// <summary>
/// Topics for quiz countdown management
/// </summary>
public enum QuizCountdownTopics
{
    /// <summary>
    /// Start the countdown in the quiz phase
    /// </summary>
    StartCountdown,

    /// <summary>
    /// Stop the countdown in the quiz phase
    /// </summary>
    StopCountdown,

    /// <summary>
    /// Reset the countdown in the quiz phase
    /// </summary>
    ResetCountdown,

    /// <summary>
    /// Stops the sound
    /// </summary>
    StopSound
}

/// <summary>
/// Topics for quiz dialogue management
/// </summary>
public enum QuizDialogueTopics
{
    /// <summary>
    /// Open quiz dialogue panel when the answer is correct
    /// </summary>
    OpenPanelOnEndQuiz
}
/// <summary>
/// Topics for quiz question management
/// </summary>
public enum QuizQuestionTopics
{
    /// <summary>
    /// Change the actual question with a new one, in the quiz phase
    /// </summary>
    ChangeQuestion,
    ShowAnswerFeedback
}
/// <summary>
/// Topics for quiz management
/// </summary>
public enum QuizTopics
{
    /// <summary>
    /// Get actual question
    /// Return: Pair<string, string[]>
    /// </summary>
    GetQuestion,

    /// <summary>
    /// Get answer by index
    /// Param: int index
    /// Return: string
    /// </summary>
    GetAnswer,

    /// <summary>
    /// Get actual question counter
    /// Return: int
    /// </summary>
    GetCounter,

    /// <summary>
    /// Elaborate the answer and return the validity
    /// Param: byte
    /// </summary>
    ElaborateAnswer,

    /// <summary>
    /// Show Quiz Panel
    /// </summary>
    ShowPanel,

    /// <summary>
    /// Increase Phase when one particle is eaten
    /// </summary>
    IncreasePhase,

    /// <summary>
    /// Disable interaction between mouse and answers buttons
    /// Param: (bool)
    /// </summary>
    DisableAnswersInteraction,

    /// <summary>
    /// Returns the number of correct answers
    /// </summary>
    GetCorrectAnswers,

    /// <summary>
    /// Hides the panel
    /// </summary>
    HidePanel,

    /// <summary>
    /// Returns the quiz score
    /// </summary>
    GetQuizScore
}

/// <summary>
/// Implicit values 0 to 5; an unset field means JsonEncrypted.
/// </summary>
public enum SaveType
{
    JsonEncrypted,
    JsonDecrypted,
    Binary,
    Xml,
    TextEncrypted,
    TextDecrypted
}

/// <summary>
/// ManagerSaveVersion registers SetSaveVersion as an event taking an int and GetSaveVersion as a
/// function returning an int.
/// </summary>
public enum SaveVersionTopics
{
    SetSaveVersion,
    GetSaveVersion
}

/// <summary>
/// Name of scenes
/// </summary>
public enum SceneName
{
    /// <summary>
    /// Explicit values 0 to 6 keep each scene's number fixed if members are reordered or inserted.
    /// </summary>
    MainMenu = 0,
    Intro = 1,
    GameMenu = 2,
    PreLevel = 3,
    Game = 4,
    Quiz = 5,
    Survey = 6
}

/// <summary>
/// Score Topics
/// </summary>
public enum ScoreTopics
{
    /// <summary>
    /// Increases the score
    /// Param: int
    /// </summary>
    Increase,

    /// <summary>
    /// Decreases the score
    /// Param: int
    /// </summary>
    Decrease,

    /// <summary>
    /// Return the score
    /// Return: int
    /// </summary>
    GetScore
}

/// <summary>
/// Topics for screenshot quiz management
/// </summary>
public enum ScreenshotQuizTopics
{
    /// <summary>
    /// Open screenshot quiz panel
    /// </summary>
    OpenPanel,

    /// <summary>
    /// Change text with the quiz fact
    /// </summary>
    MoveText,

    /// <summary>
    /// Reset text
    /// </summary>
    ResetText,

    /// <summary>
    /// Play the related effect
    /// </summary>
    PlayScreenshotEffect
}

/// <summary>
/// Topics for share icon management
/// </summary>
public enum ShareTopics
{
    /// <summary>
    /// Set active to false
    /// </summary>
    HideIcon
}

/// <summary>
/// Types of sorting order
/// </summary>
public enum SortingOrder
{
    /// <summary>
    /// An unset SortingOrder field means Ascending, the 0 value.
    /// </summary>
    Ascending,  //A to Z
    Descending  //Z to A
}

/// <summary>
/// Topics for the sound manager
/// </summary>
public enum SoundManagerTopics
{
    /// <summary>
    /// Plays an effect clip on the effect source
    /// Param: AudioClipName
    /// </summary>
    PlayEffect,

    /// <summary>
    /// Puts a music clip on the music source and plays it
    /// Param: AudioClipName
    /// Return: Coroutine
    /// </summary>
    SwitchMusic,

    /// <summary>
    /// Return: AudioSource of the music
    /// </summary>
    GetMusicSourceRequest,

    /// <summary>
    /// Return: AudioSource of the effects
    /// </summary>
    GetEffectSourceRequest
}

/// <summary>
/// Topics for the particles' spawn
/// </summary>
public enum SpawnGeneratorTopics
{
    /// <summary>
    /// Return: int, percentage distance from the top of the screen
    /// </summary>
    GetTopPercentage,

    /// <summary>
    /// Starts spawning the particles
    /// </summary>
    StartSpawn,

    /// <summary>
    /// Return: float, seconds a particle takes to travel its path
    /// </summary>
    GetPathSeconds
}

/// <summary>
/// Topics for the black panel over the first scene
/// </summary>
public enum SwitchSceneFadeTopics
{
    /// <summary>
    /// Hides the black panel
    /// </summary>
    FadeOut
}

/// <summary>
/// Topics for the intro's dialogues
/// </summary>
public enum TutorialIntroTopics
{
    /// <summary>
    /// Shows the next dialogue, or ends the intro after the last one
    /// </summary>
    IncreaseActivePanel
}
