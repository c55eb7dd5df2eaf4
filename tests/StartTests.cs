/*
 * Drives the game through three starts in one test. It checks that a first start uses the
 * BasicDate starting values and that the timed autosave, pausing and quitting each write the save.
 * The next start either resets to those values while "StartGuide" is unfinished, or loads the
 * saved state once that guide is finished. The shared Logs list and the DataPath folder carry the
 * evidence across starts, so asserts count log lines rather than expect a fresh list.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    // Job 1: a fresh start from BasicDate, autosave every 5 s, save on pause and quit; the next
    // start loads the save, or resets the models while the start guide is unfinished.
    [Fact]
    public void StartSavesAndNextStartLoads()
    {
        StartGame();
        Assert.Contains(Logs, l => l.StartsWith("初始化时间为"));
        var model = Model<GameModel>();
        var basic = Model<StateModel>().basicData;
        Assert.False(model.isLoadData);
        Assert.Equal(basic.InitialGold, (double)Model<StateModel>().CurrentMoney.Value);
        Assert.Equal(basic.InitialDiamonds, Model<StateModel>().Diamond.Value);
        Assert.Equal(basic.DefaultField, model.tableSlots.Count);
        Assert.Equal(basic.DefaultShelf, model.shelfes.Sum(s => s.shelfSlots.Count(slot => !slot.isLock)));
        // Six seconds passes one 5 s autosave interval but not a second, so exactly one save log
        // line is expected.
        Player.Run(6);
        Assert.Single(Logs, l => l.StartsWith("SaveData use time"));
        Assert.True(File.Exists(Path.Combine(DataPath, "SaveData")));
        Assert.Equal(Application.version, File.ReadAllText(Path.Combine(DataPath, "Version")));

        Model<StateModel>().Diamond.Value = 1234;
        Player.Pause(true);
        // Pausing writes a second save; the count is cumulative because Logs keeps every line from
        // earlier steps.
        Assert.Equal(2, Logs.Count(l => l.StartsWith("SaveData use time")));

        // The 1234 diamonds were saved, yet InitialDiamonds comes back because the guide was not
        // finished before this start.
        StartGame();
        Assert.Contains("新手引导未完成，清除数据", Logs);
        Assert.Equal(basic.InitialDiamonds, Model<StateModel>().Diamond.Value);

        Model<GuideModel>().FinishGuide("StartGuide");
        Model<StateModel>().Diamond.Value = 1234;
        Player.Quit();

        StartGame();
        Assert.Contains(Logs, l => l.StartsWith("LoadData use time"));
        Assert.True(Model<GameModel>().isLoadData);
        Assert.Equal(1234, Model<StateModel>().Diamond.Value);
        // model still refers to the first start's GameModel, so this compares the loaded table
        // size with the fresh one.
        Assert.Equal(model.tableSlots.Count, Model<GameModel>().tableSlots.Count);
    }
}
