/*
 * Serves the sprites stored in MaxDatabase through three ServerPattern function topics that take
 * no argument. Each call reads currentLevel from the temporary player data at call time, so the
 * answer follows the current level without any caching. Initialization only validates the asset
 * and logs errors.
 */
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation.ServerPattern;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MaxManager : BaseMonoBehaviour
{
    #region Public Variables

    /// <summary>
    /// Sprite container
    /// </summary>
    public MaxDatabase database;

    #endregion

    #region Methods

    protected override void AddEvents()
    {
        base.AddEvents();

        ServerPattern.AddEvent<Sprite>(MaxTopics.GetSprite, TopicType.Function, true);
        ServerPattern.AddEvent<Sprite>(MaxTopics.GetFrontSprite, TopicType.Function, true);
        ServerPattern.AddEvent<Sprite>(MaxTopics.GetBackSprite, TopicType.Function, true);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        ServerPattern.AddListener<Sprite>(MaxTopics.GetSprite, new CustomFunction<Sprite>(GetSprite));
        ServerPattern.AddListener<Sprite>(MaxTopics.GetFrontSprite, new CustomFunction<Sprite>(GetFrontSprite));
        ServerPattern.AddListener<Sprite>(MaxTopics.GetBackSprite, new CustomFunction<Sprite>(GetBackSprite));
    }

    protected override void Initialization()
    {
        base.Initialization();

        if(database == null)
        {
            Debug.LogError($"'{this.GetType().Name}' of {gameObject.name} gameObject has an empty public variable\n");
            return;
        }

        if(database.levels.Length == 0)
        {
            Debug.LogError($"{database.GetType().Name}has no data\n");
            return;
        }

        // Both sprites of every level must be set, and the first incomplete entry ends the check.
        for (int i = 0; i < database.levels.Length; i++)
        {
            if(database.levels[i].back == null || database.levels[i].front == null)
            {
                Debug.LogError("There are no all Max data on database\n");
                return;
            }
        }
    }

    Sprite GetSprite()
    {
        // currentLevel is used directly as a zero-based index: currentLevel 2 reads levels[2], the
        // third entry, so the array needs currentLevel + 1 entries.
        MaxDatabase.MaxClass temp_level = database.levels[ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel];
        // Returns front while the active scene's name equals the GameMenu enum name, and back in
        // every other scene.
        return SceneManager.GetActiveScene().name == SceneName.GameMenu.ToString() ? temp_level.front : temp_level.back;
    }

    Sprite GetFrontSprite() =>
        database.levels[ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel].front;

    Sprite GetBackSprite() =>
        database.levels[ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel].back;

    #endregion
}
