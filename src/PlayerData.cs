/*
 * Holds the game's GameData and serves it, its permanent part and its temporary part through
 * function topics, plus a SaveData event that writes the permanent part to a binary file.
 * Initialization replaces the Inspector's permanent data with the saved copy when one can be read.
 * Every PermanentData setter invokes SaveData, so each property change writes the file at once.
 */
using Package.EventManager.Implementation.ServerPattern;
using Package.CustomLibrary;

/// <summary>
/// This script provides an access to the data of the player, in different object of different classes, and even scenes
/// </summary>
public class PlayerData : BaseMonoBehaviour
{
    public GameData gameData; //Assigned in the Inspector

    protected override void AddEvents()
    {
        base.AddEvents();

        Package.EventManager.ServerPattern.AddEvent(PlayerDataTopics.SaveData, TopicType.Event, true);
        Package.EventManager.ServerPattern.AddEvent<GameData>(PlayerDataTopics.GetGameData, TopicType.Function, true);
        Package.EventManager.ServerPattern.AddEvent<PermanentData>(PlayerDataTopics.GetPermanentData, TopicType.Function, true);
        Package.EventManager.ServerPattern.AddEvent<TemporaryData>(PlayerDataTopics.GetTemporaryData, TopicType.Function, true);

    }

    protected override void AddListeners()
    {
        base.AddListeners();

        Package.EventManager.ServerPattern.AddListener(PlayerDataTopics.SaveData,
            delegate
            {
                // Only permanentData is written, so temporary values such as currentLevel and
                // gameSceneScore start fresh each session.
                UtilitiesGen.WritingToFile(FileName.GameData, gameData.permanentData, SaveType.Binary);
            });
        Package.EventManager.ServerPattern.AddListener<GameData>(PlayerDataTopics.GetGameData,
            delegate
            {
                // GameData is a class, so callers get this same object, and changes they make to
                // its fields are seen by every other caller.
                return gameData;
            });
        Package.EventManager.ServerPattern.AddListener<PermanentData>(PlayerDataTopics.GetPermanentData,
            delegate
            {
                return gameData.permanentData;
            });
        Package.EventManager.ServerPattern.AddListener<TemporaryData>(PlayerDataTopics.GetTemporaryData,
            delegate
            {
                return gameData.temporaryData;
            });

    }

    protected override void Initialization()
    {
        base.Initialization();

        PermanentData temp = UtilitiesGen.ReadingByFile<PermanentData>(FileName.GameData, SaveType.Binary);

        // If nothing is read, the Inspector-assigned permanentData stays in use.
        if (temp != null)
        {
            gameData.permanentData = temp;
        }  
    }


}
