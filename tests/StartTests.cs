using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    // Job 1: start, autosave every 5 s, save on pause and quit, the next start loads the save.
    [Fact]
    public void StartSavesAndNextStartLoads()
    {
        StartGame();
        Assert.Contains(Logs, l => l.StartsWith("初始化时间为"));
        var model = Model<GameModel>();
        Assert.False(model.isLoadData);
        Player.Run(6);
        Assert.Single(Logs, l => l.StartsWith("SaveData use time"));
        Assert.True(File.Exists(Path.Combine(DataPath, "SaveData")));
        Assert.Equal(Application.version, File.ReadAllText(Path.Combine(DataPath, "Version")));

        Model<GuideModel>().FinshGuide("StartGuide");
        Model<StateModel>().Diamond.Value = 1234;
        Player.Pause(true);
        Player.Quit();
        Assert.Equal(3, Logs.Count(l => l.StartsWith("SaveData use time")));

        StartGame();
        Assert.Contains(Logs, l => l.StartsWith("LoadData use time"));
        Assert.True(Model<GameModel>().isLoadData);
        Assert.Equal(1234, Model<StateModel>().Diamond.Value);
        Assert.Equal(model.tableSlots.Count, Model<GameModel>().tableSlots.Count);
    }
}
