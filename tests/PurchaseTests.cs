using System.Linq;
using Dorrimex.IAP;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PurchaseTests : GameTest
{
    // Job 21: the store declines unpaid purchases and nothing is granted.
    [Fact]
    public void UnpaidPurchaseGrantsNothing()
    {
        StartGame();
        var state = Model<StateModel>();
        var diamonds = state.Diamond.Value;
        // StorePays is not set in this test, and the test expects the store to decline both
        // purchases.
        Dispatch(InputEvent.BuyGoods, Config<GameConfig.GoodsPrice>(101));
        Dispatch(InputEvent.BuyVip);
        Player.Run(1);
        Assert.Contains("OnPurchaseFailed 101 reason:" + PurchaseFailureReason.PaymentDeclined, Logs);
        Assert.Contains("OnPurchaseFailed 201 reason:" + PurchaseFailureReason.PaymentDeclined, Logs);
        Assert.Empty(Model<RewardModel>().rewards);
        Assert.Equal(diamonds, state.Diamond.Value);
        Assert.False(state.Vip.Value);
    }

    // Job 21: paid, diamonds (and the gift's boost gold) are granted and VIP brings 2 table and 2
    // shelf slots; the next start drops VIP when the store reports no subscription.
    [Fact]
    public void PaidPurchasesGrantDiamondsGiftAndVip()
    {
        StartGame();
        UnityPurchasing.StorePays = true;
        var state = Model<StateModel>();
        var rewards = Model<RewardModel>();
        var gameModel = Model<GameModel>();
        gameModel.AddElementOnTable(new Element() { Level = 1, state = Element.State.Idle }, gameModel.FindEmptyTableSlot());
        var gems = Config<GameConfig.GoodsPrice>(101);
        var gift = Config<GameConfig.GoodsPrice>(301);

        Dispatch(InputEvent.BuyGoods, gems);
        // One frame is run so the purchase result reaches the reward model before the assertions.
        Player.Frame(Player.FrameTime);
        Assert.Equal(gems.Goods, rewards.rewards.Single(r => r.type == RewardType.Dimond).value);
        rewards.rewards.Clear();
        Dispatch(InputEvent.BuyGoods, gift);
        Player.Frame(Player.FrameTime);
        Assert.Equal(gift.Goods, rewards.rewards.Single(r => r.type == RewardType.Dimond).value);
        // BoostsTime is multiplied by 3600, seconds per hour; for example, a speed of 2 with
        // BoostsTime 1 expects 7200 gold.
        var gold = gameModel.GetOffLineEarningSpeed() * gift.BoostsTime * 3600;
        // Compared to 6 decimal places, since the value comes from floating-point multiplication.
        Assert.Equal(gold, rewards.rewards.Single(r => r.type == RewardType.Glod).value, 6);
        rewards.rewards.Clear();

        var tableSlots = gameModel.tableSlots.Count;
        var shelfSlots = gameModel.shelfes.Sum(s => s.shelfSlots.Count(slot => !slot.isLock));
        Dispatch(InputEvent.BuyVip);
        Player.Frame(Player.FrameTime);
        Assert.True(state.Vip.Value);
        // A copy of the list is walked, so the loop keeps working even if confirming a reward
        // changes rewards.
        foreach (var reward in rewards.rewards.ToArray())
        {
            Dispatch(InputEvent.ConfirmReward, reward);
        }
        Assert.Equal(tableSlots + 2, gameModel.tableSlots.Count);
        Assert.Equal(shelfSlots + 2, gameModel.shelfes.Sum(s => s.shelfSlots.Count(slot => !slot.isLock)));
        // Buying VIP again must not log a second ProcessPurchase 201, so the count below stays 1.
        Dispatch(InputEvent.BuyVip);
        Player.Frame(Player.FrameTime);
        Assert.Equal(1, Logs.Count(l => l == "ProcessPurchase 201"));

        Model<GuideModel>().FinishGuide("StartGuide");
        Player.Quit();
        StartGame();
        // The restart keeps the two unlocked table slots but drops VIP, since the store reports no
        // subscription.
        Assert.Equal(tableSlots + 2, Model<GameModel>().tableSlots.Count);
        Assert.False(Model<StateModel>().Vip.Value);
    }

    // Job 21: after a restore the native store (billing host: no subscription) is asked for VIP
    // through IAPManager, and VIP ends.
    [Fact]
    public void RestoreWithoutSubscriptionEndsVip()
    {
        StartGame();
        var state = Model<StateModel>();
        state.Vip.Value = true;
        // The restore result is built from a JSON string whose Code is "0".
        Dispatch(IApPEvent.OnRestoreDone, new IAPResult("{\"Code\":\"0\"}"));
        Assert.False(state.Vip.Value);
    }
}
