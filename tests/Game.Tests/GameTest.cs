using System;
using System.IO;
using System.Linq;
using Package.CustomLibrary;
using Package.EventManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh engine, its own save folder, no signed-in user, and the device's lines.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());

    protected GameTest()
    {
        Directory.CreateDirectory(dataPath);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
        Environment.SetEnvironmentVariable("GAME_USER", null);
        Engine.Output = output;
        Engine.Reset();
    }

    public void Dispose()
    {
        Engine.Reset();
        Engine.Output = Console.Out;
        Directory.Delete(dataPath, true);
    }

    protected static PermanentData Saved => ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData);

    protected static TemporaryData Temporary => ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData);

    /// <summary>
    /// The permanent data as the save file holds it.
    /// </summary>
    protected static PermanentData SaveFile => UtilitiesGen.ReadingByFile<PermanentData>(FileName.GameData, SaveType.Binary);

    protected static T Find<T>(string _name) => GameObject.Find(_name).GetComponent<T>();

    protected static float Alpha(string _name) => Find<CanvasGroup>(_name).alpha;

    protected string[] Lines => output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(_line => _line.TrimEnd('\r')).ToArray();

    protected string[] Errors => Lines.Where(_line => _line.StartsWith("[error]")).ToArray();

    /// <summary>
    /// Registers a scene after the game's own and loads it.
    /// </summary>
    protected static void Load(string _name, Action _build)
    {
        SceneManager.Register(_name, _build);
        SceneManager.LoadScene(_name);
    }
}
