/*
 * Checks the player's permanent data on disk: setting fields writes GameData.dat under the data
 * path and a new start reads the name and unlocked level back. With no file, the defaults stay:
 * five -1 scores, level 0 and an empty name.
 */
using System.IO;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void PlayerDataSavesThePermanentDataAndANewStartReadsItBack()
    {
        Player.Start();
        Saved.PlayerName = "Ada";
        Saved.LastLevelUnlocked = 2;
        // Setting the fields is enough to create the file; no save call is made here.
        Assert.True(File.Exists(Path.Combine(dataPath, "GameData.dat")));

        Player.Start();

        Assert.Equal("Ada", Saved.PlayerName);
        Assert.Equal(2, Saved.LastLevelUnlocked);
        Assert.Empty(Errors);
    }

    [Fact]
    public void WithNoSaveFileTheInspectorDataStays()
    {
        Player.Start();

        Assert.Equal(new[] { -1, -1, -1, -1, -1 }, Saved.ScoreLevels);
        Assert.Equal(0, Saved.LastLevelUnlocked);
        Assert.Equal(string.Empty, Saved.PlayerName);
    }
}
