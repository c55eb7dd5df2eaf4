/*
 * Builds views by hand from GameObjects on a running game and checks the rules they apply: rank
 * placement, the guide stopping time and saving its finish, special events and their rewards, and
 * the share, rate and sound settings. Each view's GameObject stays inactive while its fields are
 * wired, so Unity's enable callbacks run only once the references exist. UIManager.Instance is set
 * in one test and cleared in Dispose.
 */
using System;
using Dorrimex.AD;
using Dorrimex.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ViewRuleTests : GameTest
{
    /// <summary>
    /// A rank row as the prefab holds it: four styles, each with its rank and name texts.
    /// </summary>
    RankItemSwitcherView RankRow(Transform parent)
    {
        // Each style carries its rank Text on the item itself and a separate name Text; the view
        // decides which style is active.
        var row = new GameObject("row").AddComponent<RankItemSwitcherView>();
        row.transform.SetParent(parent);
        row.items = new RankItemView[4];
        for (int i = 0; i < row.items.Length; i++)
        {
            row.items[i] = new GameObject("item").AddComponent<RankItemView>();
            row.items[i].rank = row.items[i].gameObject.AddComponent<Text>();
            row.items[i].nameText = new GameObject("name").AddComponent<Text>();
        }
        return row;
    }

    /// <summary>
    /// Returns the chosen Text from the first active style in the row, which is the one the view
    /// shows.
    /// </summary>
    static Text Shown(RankItemSwitcherView row, Func<RankItemView, Text> text)
    {
        return text(Array.Find(row.items, i => i.gameObject.activeSelf));
    }

    // Job 24 (view): RankView places the player's total earnings among the RankCfg rows.
    [Fact]
    public void RankPlacesPlayerEarningsAmongRankRows()
    {
        StartGame();
        var configs = ConfigManager.Instance.GetConfig<GameConfig.RankCfg>().configs;
        var go = new GameObject("RankView");
        go.SetActive(false);
        var view = go.AddComponent<RankView>();
        view.scrollLoop = new GameObject("scroll").AddComponent<ScrollLoop>();
        view.scrollLoop.content = view.scrollLoop.transform;
        // One row per RankCfg entry, besides the player's own row.
        foreach (var config in configs)
        {
            RankRow(view.scrollLoop.content);
        }
        view.self_item = RankRow(go.transform);
        var state = Model<StateModel>();
        // Half way between the 9th and 10th rows' totals places the player at rank 10, content
        // child 9, just below configs[8].
        state.AddMoney((configs[8].TotalEarnings + configs[9].TotalEarnings) / 2d);
        go.SetActive(true);

        Assert.Equal("10", Shown(view.self_item, i => i.rank).text);
        var content = view.scrollLoop.content;
        Assert.Equal("You", Shown(content.GetChild(9).GetComponent<RankItemSwitcherView>(), i => i.nameText).text);
        Assert.Equal("ID:" + configs[8].PlayID, Shown(content.GetChild(8).GetComponent<RankItemSwitcherView>(), i => i.nameText).text);

        // Adding the first row's total puts the player above every row, so the player moves to
        // child 0 and that row to child 1.
        state.AddMoney(configs[0].TotalEarnings);
        view.UpdateView();
        Assert.Equal("You", Shown(content.GetChild(0).GetComponent<RankItemSwitcherView>(), i => i.nameText).text);
        Assert.Equal("ID:" + configs[0].PlayID, Shown(content.GetChild(1).GetComponent<RankItemSwitcherView>(), i => i.nameText).text);
    }

    // Job 25 (view): a guide stops the controllers' time while it plays; its last step restores
    // the time scale and saves the guide finished.
    [Fact]
    public void GuideFinishedSavedAndTimeScaleRestored()
    {
        StartGame();
        var viewGo = new GameObject("GuideView");
        viewGo.SetActive(false);
        var guideView = viewGo.AddComponent<GuideView>();
        guideView.mask = new GameObject("mask");
        guideView.blackBg = new GameObject("blackBg");
        var trigger = new GameObject("StartGuide").AddComponent<GuideTrigger>();
        var step = new GameObject("step").AddComponent<GuideItem>();
        step.transform.SetParent(trigger.transform);
        trigger.Init(guideView);
        var buffs = Model<BuffModel>();
        // Buff 2 is added before the guide so its timer can be seen to stand still.
        buffs.AddBuff(2);

        Assert.True(trigger.Play());
        Assert.Equal(0, ControllerManager.Instance.TimeScale);
        Assert.True(GuideView.IsGuiding);
        Player.Run(1);
        // After one second the timer still equals its full BuffTime, because the guide set the
        // time scale to 0.
        Assert.Equal(Config<GameConfig.BuffVaule>(2).BuffTime, buffs.buffs[2].timer);

        step.Stop();
        Assert.Equal(1, ControllerManager.Instance.TimeScale);
        Assert.False(GuideView.IsGuiding);
        Assert.True(Model<GuideModel>().IsFinished("StartGuide"));
        // A finished guide does not play again.
        Assert.False(trigger.Play());
        Player.Quit();
        StartGame();
        Assert.True(Model<GuideModel>().IsFinished("StartGuide"));
        // The save written on quit kept both the finished guide and the speed buff.
        Assert.True(Model<BuffModel>().HasBuff(BuffModel.BuffType.SpeedMultiplied));
    }

    // Job 26 (view): the special event shows once a video is ready after its interval; the box
    // event gives 4 boxes for a video, the earning event the earnings buff for 3 diamonds.
    [Fact]
    public void SpecialEventsGiveBoxesOrEarningsBuff()
    {
        StartGame();
        // Closing a window needs the UIManager; its windows come from the editor's prefabs.
        var uiGo = new GameObject("UIManager");
        uiGo.SetActive(false);
        UIManager.Instance = uiGo.AddComponent<UIManager>();
        var go = new GameObject("SpecialEvent");
        go.SetActive(false);
        var special = go.AddComponent<SpecialEventController>();
        special.entrance = new GameObject("entrance");
        go.SetActive(true);
        Assert.False(special.entrance.activeSelf);
        // Setting the timer to the interval lets the entrance show within the next half second,
        // once a video is ready.
        special.timer = special.intervalTime;
        Player.Run(0.5f);
        Assert.True(special.entrance.activeSelf);

        var rewards = Model<RewardModel>();
        // The free buy plays a video, gives a reward of 4 boxes and hides the entrance.
        new GameObject("BoxEvent").AddComponent<BoxEventView>().FreeBuy();
        Player.Run(1);
        Assert.False(special.entrance.activeSelf);
        var box = rewards.rewards[0];
        Assert.Equal(RewardType.Box, box.type);
        Assert.Equal(4, box.value);

        var state = Model<StateModel>();
        var earning = new GameObject("EarningEvent").AddComponent<EarningEventView>();
        // Two diamonds is one short of the three the earning event costs, so no reward is added.
        state.Diamond.Value = 2;
        earning.DiamondBuy();
        Assert.Single(rewards.rewards);
        state.Diamond.Value = 3;
        earning.DiamondBuy();
        Assert.Equal(0, state.Diamond.Value);
        // Confirming the earning reward applies the earnings buff.
        Dispatch(InputEvent.ConfirmReward, rewards.rewards[1]);
        Assert.True(Model<BuffModel>().HasBuff(BuffModel.BuffType.EarningsMultiplied));
    }

    // Job 27 (view): the share and rate buttons reach the Facebook and URL stand-ins; the sound
    // setting is saved.
    [Fact]
    public void ShareRateAndSettingsReachTheirStandIns()
    {
        StartGame();
        var go = new GameObject("SettingView");
        go.AddComponent<UI.UIShareBtn>().OnPointerClick(null);
        Assert.Equal(new Uri(ADConfig.Ins.ShareUrl), Facebook.Unity.FB.LastSharedLink);
        go.AddComponent<UI.UIAppRateBtn>().OnPointerClick(null);
        // The rate button opens the store page built from PackageName.
        Assert.Equal("market://details?id=" + ADConfig.Ins.PackageName, Application.lastOpenedURL);
        Assert.Contains("[Analysis] App Share=", Logs);
        Assert.Contains("[Analysis] App Rate=", Logs);

        Model<StateModel>().clipState.Value = false;
        // Finishing the guide keeps the next start from resetting the saved sound setting.
        Model<GuideModel>().FinishGuide("StartGuide");
        Player.Quit();
        StartGame();
        Assert.False(Model<StateModel>().clipState.Value);
        Assert.True(Model<StateModel>().bgmState.Value);
    }

    public override void Dispose()
    {
        // Clears the UIManager set in the special event test so it does not carry into later
        // tests.
        UIManager.Instance = null;
        base.Dispose();
    }
}
