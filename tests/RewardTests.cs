using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardTests : GameTest
{
    /// <summary>
    /// A level 1 snack on the table, so the offline earning speed is above zero.
    /// </summary>
    double PlaceSnack()
    {
        var gameModel = Model<GameModel>();
        gameModel.AddElementOnTable(new Element() { Level = 1, state = Element.State.Idle }, gameModel.FindEmptyTableSlot());
        return gameModel.GetOffLineEarningSpeed();
    }

    void ConfirmAll()
    {
        foreach (var reward in Model<RewardModel>().rewards.ToArray())
        {
            Dispatch(InputEvent.ConfirmReward, reward);
        }
    }

    // Job 13: the day's sign-in reward is queued and granted once a day; the seventh day also gives
    // its second reward, and after it there is nothing more to sign in.
    [Fact]
    public void SigninGrantsTheDayRewardOnceADay()
    {
        StartGame();
        var signin = Model<SigninModel>();
        var rewards = Model<RewardModel>();
        var state = Model<StateModel>();
        var diamonds = state.Diamond.Value;
        var day1 = Config<GameConfig.Signin>(1);
        Assert.Equal((int)SigninRewardType.Diamond, day1.type);

        signin.Signin();
        Assert.Equal(1, signin.SignedCount.Value);
        ConfirmAll();
        Assert.Equal(diamonds + day1.value, state.Diamond.Value);
        signin.Signin();
        Assert.Equal(1, signin.SignedCount.Value);
        Assert.Empty(rewards.rewards);

        signin.IsSigned = false;
        signin.SignedCount.Value = 6;
        signin.Signin();
        Assert.Equal(2, rewards.rewards.Count);
        Assert.Equal(Config<GameConfig.Signin>(7).value2, rewards.rewards[1].value);
        signin.IsSigned = false;
        Assert.False(signin.NeedSignin);
    }

    // Job 14 (view): LotteryView's draws: the first is free, video draws use the day's SkipLimit
    // spins, a paid draw costs SkipPrice diamonds; without spins or diamonds nothing is drawn.
    [Fact]
    public void LotteryDrawsFreeByVideoAndForDiamonds()
    {
        StartGame();
        UnityEngine.Random.InitState(7);
        // The view as its prefab holds it: the ad, draw and free buttons, the texts and the wheel.
        var go = new GameObject("LotteryView");
        go.SetActive(false);
        var view = go.AddComponent<LotteryView>();
        view.aDBtnState = go.AddComponent<ADBtnStateComponent>();
        view.aDBtnState.buttons = new ADBtnStateComponent.EffectAssetDic();
        foreach (ADBtnStateComponent.BtnState s in Enum.GetValues(typeof(ADBtnStateComponent.BtnState)))
        {
            view.aDBtnState.buttons[s] = new GameObject(s.ToString()).AddComponent<Button>();
        }
        view.drawBtn = new GameObject("draw").AddComponent<Button>();
        view.firstFreeBtn = new GameObject("free").AddComponent<Button>();
        view.timesText = new GameObject("times").AddComponent<Text>();
        view.diamondText = new GameObject("diamond").AddComponent<Text>();
        view.mask = new GameObject("mask");
        view.lightEffect = new GameObject("light");
        view.spin = new GameObject("spin").transform;
        view.idMap = new int[ConfigManager.Instance.GetConfig<GameConfig.LotteryCfg>().configs.Count];
        go.SetActive(true);

        var rewards = Model<RewardModel>();
        var state = Model<StateModel>();
        var basic = state.basicData;
        Assert.True(rewards.FirstFreeLottery);
        Assert.Equal(basic.SkipLimit, rewards.LotteryTimes);

        view.firstFreeBtn.onClick.Invoke();
        Player.Run(view.duration + 1);
        Assert.False(rewards.FirstFreeLottery);
        Assert.Single(rewards.rewards);
        Assert.Equal(basic.SkipLimit, rewards.LotteryTimes);

        view.aDBtnState.buttons[ADBtnStateComponent.BtnState.Ready].onClick.Invoke();
        Player.Run(view.duration + 1);
        Assert.Equal(basic.SkipLimit - 1, rewards.LotteryTimes);
        Assert.Equal(string.Format("({0}/{1})", basic.SkipLimit - 1, basic.SkipLimit), view.timesText.text);
        rewards.LotteryTimes = 0;
        view.aDBtnState.buttons[ADBtnStateComponent.BtnState.Ready].onClick.Invoke();
        Player.Run(view.duration + 1);

        state.Diamond.Value = basic.SkipPrice - 1;
        view.drawBtn.onClick.Invoke();
        Player.Run(view.duration + 1);
        Assert.Equal(2, rewards.rewards.Count);
        state.Diamond.Value = basic.SkipPrice;
        view.drawBtn.onClick.Invoke();
        Player.Run(view.duration + 1);
        Assert.Equal(0, state.Diamond.Value);
        Assert.Equal(3, rewards.rewards.Count);
    }

    // Job 15: an absence of 60 s or more earns the offline speed for its time, at most OfflineMax
    // hours; it is claimed x1, x2 (video) or x3 (5 diamonds, refused without them).
    [Fact]
    public void OfflineRewardFromTimeAwayClaimedWithItsMultiplier()
    {
        StartGame();
        var state = Model<StateModel>();
        var speed = PlaceSnack();
        Assert.True(speed > 0);

        state.LastLeaveTime = TimeManager.Now.AddSeconds(-30);
        Player.Pause(false);
        Assert.Equal(0, state.OffLineReward.Value);

        state.LastLeaveTime = TimeManager.Now.AddHours(-(state.basicData.OfflineMax + 2));
        Player.Pause(false);
        var reward = speed * state.basicData.OfflineMax * 3600;
        Assert.Equal(reward, state.OffLineReward.Value, 6);
        Dispatch(InputEvent.ConfirmOfflineReward, OffLineRewardType.FreeVideo);
        Assert.Equal(0, state.OffLineReward.Value);
        Assert.Equal(reward * 2, Model<RewardModel>().rewards.Single().value, 6);

        state.LastLeaveTime = TimeManager.Now.AddHours(-1);
        Player.Pause(false);
        var hour = state.OffLineReward.Value;
        Assert.Equal(speed * 3600, hour, 0);
        state.Diamond.Value = 4;
        Dispatch(InputEvent.ConfirmOfflineReward, OffLineRewardType.Diamond);
        Assert.Equal(hour, state.OffLineReward.Value);
        Assert.Equal(4, state.Diamond.Value);
        state.Diamond.Value = 5;
        Dispatch(InputEvent.ConfirmOfflineReward, OffLineRewardType.Diamond);
        Assert.Equal(0, state.Diamond.Value);
        Assert.Equal(hour * 3, Model<RewardModel>().rewards.Last().value, 6);

        var money = state.CurrentMoney.Value;
        ConfirmAll();
        Assert.Equal(money + new System.Numerics.BigInteger(reward * 2) + new System.Numerics.BigInteger(hour * 3), state.CurrentMoney.Value);
    }

    // Job 16: a boost turns its diamonds into gold worth its hours of offline earnings; too few
    // diamonds buy nothing.
    [Fact]
    public void BoostsBuyGoldForDiamonds()
    {
        StartGame();
        var state = Model<StateModel>();
        var rewards = Model<RewardModel>();
        var speed = PlaceSnack();
        var boosts = Config<GameConfig.Boosts>(1);

        state.Diamond.Value = boosts.diamond - 1;
        Dispatch(InputEvent.BuyBoosts, boosts);
        Assert.Equal(boosts.diamond - 1, state.Diamond.Value);
        Assert.Empty(rewards.rewards);

        state.Diamond.Value = boosts.diamond;
        Dispatch(InputEvent.BuyBoosts, boosts);
        Assert.Equal(0, state.Diamond.Value);
        var money = state.CurrentMoney.Value;
        ConfirmAll();
        Assert.Equal(money + new System.Numerics.BigInteger(speed * boosts.hour * 3600), state.CurrentMoney.Value);
    }

    // Job 17: the charm costs CharmPrice diamonds (or a video) and adds the speed buff up to
    // BuffMaxTime; no diamonds, no buff; the buff ends when its time runs out.
    [Fact]
    public void CharmAddsSpeedBuffUpToMaxAndItExpires()
    {
        StartGame();
        var state = Model<StateModel>();
        var buffs = Model<BuffModel>();
        var vo = Config<GameConfig.BuffVaule>(2);

        state.Diamond.Value = state.basicData.CharmPrice - 1;
        Dispatch(InputEvent.BuyCharm, false);
        Assert.False(buffs.HasBuff(BuffModel.BuffType.SpeedMultiplied));

        state.Diamond.Value = state.basicData.CharmPrice;
        Dispatch(InputEvent.BuyCharm, false);
        Assert.Equal(0, state.Diamond.Value);
        Assert.Equal(vo.BuffTime, buffs.GetBuffTimeByType(BuffModel.BuffType.SpeedMultiplied));
        Assert.Equal(1 + vo.Vaule, buffs.GetValueByType(BuffModel.BuffType.SpeedMultiplied));
        for (int i = 0; i < vo.BuffMaxTime / vo.BuffTime + 1; i++)
        {
            Dispatch(InputEvent.BuyCharm, true);
        }
        Assert.Equal(vo.BuffMaxTime, buffs.GetBuffTimeByType(BuffModel.BuffType.SpeedMultiplied));
        Assert.Empty(Model<RewardModel>().rewards);

        buffs.buffs[2].timer = 1;
        Player.Run(0.5f);
        Assert.True(buffs.HasBuff(BuffModel.BuffType.SpeedMultiplied));
        Player.Run(1);
        Assert.False(buffs.HasBuff(BuffModel.BuffType.SpeedMultiplied));
    }

    // Job 22: a VIP gets MemberReward diamonds once a day; a non-VIP gets none.
    [Fact]
    public void VipDailyDiamondsOnceADay()
    {
        StartGame();
        var state = Model<StateModel>();
        var rewards = Model<RewardModel>();
        var view = new GameObject("VipDiamondReward").AddComponent<VipDiamondRewardView>();
        UnityEngine.Object.Destroy(view.gameObject);

        state.LastLeaveTime = TimeManager.Now.AddDays(-1);
        Player.Pause(false);
        Dispatch(InputEvent.GetVipDailyReward);
        Assert.Empty(rewards.rewards);

        state.Vip.Value = true;
        state.LastLeaveTime = TimeManager.Now.AddDays(-1);
        Player.Pause(false);
        Assert.Equal(state.basicData.MemberReward, rewards.VipDiamondReward.Value);
        // The destroyed view no longer follows the reward.
        Assert.False(view.gameObject.activeSelf);
        var diamonds = state.Diamond.Value;
        Dispatch(InputEvent.GetVipDailyReward);
        Dispatch(InputEvent.GetVipDailyReward);
        ConfirmAll();
        Assert.Equal(diamonds + state.basicData.MemberReward, state.Diamond.Value);
        Assert.Equal(0, rewards.VipDiamondReward.Value);
    }

    // Job 23: resuming on a new day resets the spins and the sign-in; a pause schedules the
    // offline, sign-in and spin notifications, and a resume cancels them.
    [Fact]
    public void NewDayResetsAndPauseSchedulesNotifications()
    {
        StartGame();
        var state = Model<StateModel>();
        var rewards = Model<RewardModel>();
        var signin = Model<SigninModel>();
        PlaceSnack();
        rewards.LotteryTimes = 0;
        signin.Signin();

        state.LastLeaveTime = TimeManager.Now;
        Player.Pause(false);
        Assert.Equal(0, rewards.LotteryTimes);
        state.LastLeaveTime = TimeManager.Now.AddDays(-1);
        Player.Pause(false);
        Assert.Contains("New Day!", Logs);
        Assert.Equal(state.basicData.SkipLimit, rewards.LotteryTimes);
        Assert.True(signin.NeedSignin);

        Player.Pause(true);
        var scheduled = LocalNotify.Instance.Scheduled;
        Assert.Equal(3, scheduled.Count(n => n.Text.StartsWith("Hey, boss, the store has earned")));
        Assert.Contains(scheduled, n => n.Text.StartsWith("Daily rewards are ready!"));
        Assert.Contains(scheduled, n => n.Text.Contains("You've got " + state.basicData.SkipLimit + " free spins"));
        Assert.All(scheduled, n => Assert.InRange(n.Seconds, 1, 24 * 3600));
        Player.Pause(false);
        Assert.Empty(LocalNotify.Instance.Scheduled);
    }
}
