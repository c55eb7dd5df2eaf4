/*
 * Covers the snack store's buy paths through dispatched InputEvents: gold buys with per-level
 * prices that rise after each buy, diamond buys at a fixed config cost, rewarded-video buys
 * limited by a cooldown, quick buy, and the crit that turns a gold buy into a free two-level
 * upgrade. Each test starts a fresh game, then reads StateModel, StoreModel, GameModel and
 * RewardModel directly to see what a dispatch changed. Listen collects dispatched events into
 * events for the refusal and crit checks. The store's level caps follow GameModel.MaxElementLevel
 * and maxLvElementCount, so tests set those to open higher levels.
 */
using System.Collections.Generic;
using System.Numerics;
using GameConfig;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
    // Job 2: a gold buy charges the level's price, boxes the snack on a free slot, and the price grows with each buy.
    [Fact]
    public void Job2_BuySnackWithGold()
    {
        StartGame();
        var state = Model<StateModel>();
        var store = Model<StoreModel>();
        var gold = state.CurrentMoney.Value;
        double price1 = store.GetGoodsByLevel(1).currentPrice;
        double price2 = store.GetGoodsByLevel(2).currentPrice;
        // Before any buy, the level 1 price is its ElemtValue sanckGold value.
        Assert.Equal(Config<ElemtValue>(1).sanckGold, price1);

        Dispatch(InputEvent.BuyElement, 1, StoreModel.BuyType.Glod);
        Dispatch(InputEvent.BuyElement, 2, StoreModel.BuyType.Glod);
        // Money is a BigInteger while prices are doubles, so each price is converted before
        // subtracting; the two buys cost the two levels' starting prices.
        Assert.Equal(gold - new BigInteger(price1) - new BigInteger(price2), state.CurrentMoney.Value);
        var slots = Model<GameModel>().tableSlots;
        // Buys fill table slots in order, the first one landing in slot 0.
        Assert.Equal(1, slots[0].element.Level);
        Assert.Equal(2, slots[1].element.Level);
        Assert.Equal(Element.State.Boxing, slots[0].element.state);
        Assert.Equal(Element.SourceType.Buy, slots[0].element.sourceType);
        // Level 1 grows by increase1, the others by increase2.
        Assert.Equal(price1 * (1 + state.basicData.increase1), store.GetGoodsByLevel(1).currentPrice, 3);
        Assert.Equal(price2 * (1 + state.basicData.increase2), store.GetGoodsByLevel(2).currentPrice, 3);
    }

    // Job 2 rules: too little gold, a level above MaxGlodCanBuyLevel, a full table: nothing charged.
    [Fact]
    public void Job2_GoldBuyRefused()
    {
        StartGame();
        Listen(GameEvent.ErrorMessage);
        var state = Model<StateModel>();
        var game = Model<GameModel>();
        // 50 gold is below the level 1 price, so the buy is refused with only NoEnoughMoney and an
        // analysis log, and buyTimes stays 0 so the price does not rise.
        state.CurrentMoney.Value = 50;
        Dispatch(InputEvent.BuyElement, 1, StoreModel.BuyType.Glod);
        Assert.Equal(50, state.CurrentMoney.Value);
        Assert.Empty(game.tableElements);
        Assert.Equal(new object[] { ErrorMessageType.NoEnoughMoney }, events);
        Assert.Contains("[Analysis] CoinLacking Level=1", Logs);
        Assert.Equal(0, Model<StoreModel>().GetGoodsByLevel(1).buyTimes);

        state.CurrentMoney.Value = 1000000;
        // One level past the gold cap is refused without an error check here: no element and no
        // charge.
        Dispatch(InputEvent.BuyElement, Model<StoreModel>().MaxGlodCanBuyLevel + 1, StoreModel.BuyType.Glod);
        Assert.Empty(game.tableElements);
        Assert.Equal(1000000, state.CurrentMoney.Value);

        // One level 1 buy per slot fills the table; with a million gold none of these is refused
        // for money.
        for (int i = 0; i < game.tableSlots.Count; i++)
        {
            Dispatch(InputEvent.BuyElement, 1, StoreModel.BuyType.Glod);
        }
        var gold = state.CurrentMoney.Value;
        Dispatch(InputEvent.BuyElement, 1, StoreModel.BuyType.Glod);
        Assert.Equal(gold, state.CurrentMoney.Value);
        // Only the last event is checked, because events still holds the NoEnoughMoney from the
        // first refusal.
        Assert.Equal(ErrorMessageType.NoTableSlot, events[events.Count - 1]);
    }

    // Job 3: diamonds buy up to MaxDimondCanBuyLevel; short of diamonds nothing is charged.
    [Fact]
    public void Job3_BuySnackWithDiamonds()
    {
        StartGame();
        Listen(GameEvent.ErrorMessage);
        var state = Model<StateModel>();
        var store = Model<StoreModel>();
        var game = Model<GameModel>();
        long diamonds = state.Diamond.Value;
        Dispatch(InputEvent.BuyElement, 2, StoreModel.BuyType.Dimond);
        Assert.Equal(diamonds - Config<ElemtValue>(2).sanckDemond, state.Diamond.Value);
        Assert.Equal(2, game.tableSlots[0].element.Level);
        // A diamond buy leaves buyTimes at 0, so it does not raise the gold price.
        Assert.Equal(0, store.GetGoodsByLevel(2).buyTimes);

        // Level 3 is above the starting diamond cap of 2, so no second element appears.
        Dispatch(InputEvent.BuyElement, 3, StoreModel.BuyType.Dimond);
        Assert.Single(game.tableElements);

        // One diamond short of the level 1 cost.
        state.Diamond.Value = Config<ElemtValue>(1).sanckDemond - 1;
        Dispatch(InputEvent.BuyElement, 1, StoreModel.BuyType.Dimond);
        Assert.Single(game.tableElements);
        Assert.Equal(Config<ElemtValue>(1).sanckDemond - 1, state.Diamond.Value);
        // events holds only NoEnoughDiamond: the capped level 3 buy raised no error.
        Assert.Equal(new object[] { ErrorMessageType.NoEnoughDiamond }, events);
    }

    // Job 3 rules: StoreModel's buy levels follow the top element level and how many top-level elements were made.
    [Fact]
    public void Job3_StoreLevelRules()
    {
        StartGame();
        var store = Model<StoreModel>();
        var game = Model<GameModel>();
        // Worked numbers: both caps start at 2; MaxElementLevel 9 gives diamonds 7 and gold 5; a
        // maxLvElementCount of 5 lifts diamonds to 8, and 9 lifts diamonds to 9 and gold to 7.
        Assert.Equal(2, store.MaxDimondCanBuyLevel);
        Assert.Equal(2, store.MaxGlodCanBuyLevel);
        game.MaxElementLevel = 9;
        Assert.Equal(7, store.MaxDimondCanBuyLevel);
        Assert.Equal(5, store.MaxGlodCanBuyLevel);
        game.maxLvElementCount.Value = 5;
        Assert.Equal(8, store.MaxDimondCanBuyLevel);
        game.maxLvElementCount.Value = 9;
        Assert.Equal(9, store.MaxDimondCanBuyLevel);
        Assert.Equal(7, store.MaxGlodCanBuyLevel);
    }

    // Job 4: a rewarded video gives a level 5+ snack once per StoreVideoSpacing.
    [Fact]
    public void Job4_FreeSnackForVideo()
    {
        StartGame();
        var store = Model<StoreModel>();
        var rewards = Model<RewardModel>().rewards;
        // Level 4 is below the video minimum of 5, so no reward appears.
        Dispatch(InputEvent.BuyElement, 4, StoreModel.BuyType.AdReward);
        // Half a second lets the rewarded video finish before rewards are read.
        Player.Run(0.5f);
        Assert.Empty(rewards);

        Dispatch(InputEvent.BuyElement, 5, StoreModel.BuyType.AdReward);
        Player.Run(0.5f);
        var reward = Assert.Single(rewards);
        Assert.Equal(RewardType.Element, reward.type);
        Assert.Equal(5, reward.value);
        Assert.Contains("[Analysis] RewardVideo Type=Shop, State=Success", Logs);

        // A second video buy inside StoreVideoSpacing gives nothing, though a video is ready.
        Dispatch(InputEvent.BuyElement, 5, StoreModel.BuyType.AdReward);
        Player.Run(0.5f);
        Assert.Single(rewards);
        Assert.True(Dorrimex.AD.ADManager.Instance.IsRewardedVideoReady());
        // Moving lastVideoTime one second past the spacing makes the free buy available again.
        store.lastVideoTime = TimeManager.Now.AddSeconds(-Model<StateModel>().basicData.StoreVideoSpacing - 1);
        Assert.True(store.CanBuyElementByFree(5));
        // Loading a video is no reward: the one reward logged is the video's.
        Assert.Single(Logs, l => l.StartsWith("[Analysis] AD_RewardedVideo_Reward"));

        // A video button enabled again after a disable leaves the ad events once it is destroyed.
        var button = new GameObject("VideoBtn").AddComponent<UIRewardedVideoBtn>();
        button.gameObject.SetActive(false);
        button.gameObject.SetActive(true);
        UnityEngine.Object.Destroy(button.gameObject);
        // The destroyed button must no longer be among OnRewardVideoLoaded's listeners, so the
        // disable and enable left no subscription behind.
        Assert.DoesNotContain(Dorrimex.AD.ADManager.Instance.OnRewardVideoLoaded.GetInvocationList(), d => d.Target == (object)button);
    }

    // Job 5: quick buy takes the level BoxValue.QuickBuy names; short of gold it fires "QuickBuyGuideEvent".
    [Fact]
    public void Job5_QuickBuy()
    {
        StartGame();
        Listen("QuickBuyGuideEvent");
        var game = Model<GameModel>();
        // At MaxElementLevel 8 the quick buy level comes from BoxValue row 8.
        game.MaxElementLevel = 8;
        Model<StateModel>().CurrentMoney.Value = 1000000;
        Dispatch(InputEvent.QuickBuy);
        Assert.Equal(Config<BoxValue>(8).QuickBuy, game.tableSlots[0].element.Level);
        Assert.Empty(events);

        Model<StateModel>().CurrentMoney.Value = 0;
        // With no gold the quick buy adds no element and fires one guide event instead.
        Dispatch(InputEvent.QuickBuy);
        Assert.Single(game.tableElements);
        Assert.Single(events);
    }

    // Job 19: a gold buy of level 5+ may crit, then not again for LevelUpSpacing; the free upgrade gives level + 2.
    [Fact]
    public void Job19_CritUpgrade()
    {
        StartGame();
        Listen(StoreEvent.OnCrit);
        var game = Model<GameModel>();
        var state = Model<StateModel>();
        game.MaxElementLevel = 9;
        // 10^15 gold keeps every buy in the loop affordable.
        state.CurrentMoney.Value = BigInteger.Pow(10, 15);
        // A fixed seed makes the crit roll repeatable; the loop stops at the first OnCrit event or
        // after 50 buys.
        Random.InitState(7);
        for (int i = 0; i < 50 && events.Count == 0; i++)
        {
            // Slot 0 is emptied before each buy so the next buy lands there; the new Element
            // fallback covers the first pass, when the slot is empty.
            game.RemoveElementOnTable(game.tableSlots[0].element ?? new Element());
            Dispatch(InputEvent.BuyElement, 5, StoreModel.BuyType.Glod);
        }
        // The OnCrit payload is the bought element, used below for the upgrade.
        var element = (Element)Assert.Single(events);
        // Twenty more level 5 buys right after the crit must not crit again, since LevelUpSpacing
        // has not passed; clearing slot 1 each time keeps the table from filling.
        for (int i = 0; i < 20; i++)
        {
            Dispatch(InputEvent.BuyElement, 5, StoreModel.BuyType.Glod);
            game.RemoveElementOnTable(game.tableSlots[1].element);
        }
        Assert.Single(events);
        Assert.True((TimeManager.Now - Model<StoreModel>().lastElementFreeLeveUpTime).TotalSeconds < 10);

        // Passing true takes the free upgrade: the level 5 element leaves the table and a level 7
        // element reward appears.
        Dispatch(InputEvent.UpgradeElement, element, true);
        Assert.Empty(game.tableElements);
        var reward = Assert.Single(Model<RewardModel>().rewards);
        Assert.Equal(RewardType.Element, reward.type);
        Assert.Equal(7, reward.value);
    }
}
