/*
 * Handles store input: buying snack elements with gold, diamonds or a rewarded video,
 * diamond-priced upgrades, boosts that pay out offline earnings, and in-app purchases and VIP
 * subscriptions. Purchases take prices from Goods and the configs, spend through StateModel, place
 * elements via GameModel and pay rewards through RewardModel. Handlers are bound to events by the
 * ListenEventType attribute and read model references that Init caches. Store results arrive in
 * ProcessPurchase and the IAP callbacks, which grant diamonds, gold or the VIP flag and then save.
 */
using Dorrimex.AD;
using Dorrimex.Analysis;
using Dorrimex.IAP;
using GameConfig;
using System;
using System.Linq;
using UnityEngine.Purchasing;
using Random = System.Random;

public class StoreController : Controller
{
    private StateModel stateModel;
    private GameModel gameModel;
    private StoreModel storeModel;
    private TechnologyModel technologyModel;

    /// <summary>
    /// Looks up the shared models once; the handlers below read these fields.
    /// </summary>
    public override void Init()
    {
        base.Init();
        this.stateModel = GetModel<StateModel>();
        this.gameModel = GetModel<GameModel>();
        this.storeModel = GetModel<StoreModel>();
        this.technologyModel = GetModel<TechnologyModel>();
        var eConf = GetConfig<ElemtValueCfg>().configs;
    }

    #region 相应事件

    [ListenEventType(IApPEvent.OnInit)]
    private void OnIAPInit()
    {
    }

    [ListenEventType(InputEvent.BuyElement)]
    private void OnBuyElement(int level, StoreModel.BuyType buyType, bool isQuickBuy = false)
    {
        // Levels below 1 are ignored.
        if (level < 1)
        {
            return;
        }

        // Quick buy and the shop button differ only in this analytics label.
        var key = isQuickBuy ? "SnackQuick" : "SnackShop";
        if (buyType == StoreModel.BuyType.AdReward)
        {
            // 免费产出 
            if (storeModel.CanBuyElementByFree(level))
            {
                 // Runs only while free production is available; otherwise the request is dropped
                 // without a message.
                 AnalysisManager.Instance.Event("RewardVideo", "Type", "Shop", "State", "Show");
                ADManager.Instance.ShowRewardedVideo((v) => {
                    // The callback's bool reports whether the video finished. Only then is the
                    // free timer reset and the element granted.
                    if (v)
                    {
                        // 记录获取下一个免费产出的时间
                        storeModel.lastVideoTime = TimeManager.Now;
                        // 添加奖品
                        GetModel<RewardModel>().AddReward(new RewardData() { type = RewardType.Element, value = level });
                        AnalysisManager.Instance.Event("SnackOutput", "Type", "RewardVedio", "Level", level, "DiamondUsed", 0);
                         AnalysisManager.Instance.Event("RewardVideo", "Type", "Shop", "State", "Success");
                    }
                    else
                    {
                         AnalysisManager.Instance.Event("RewardVideo", "Type", "Shop", "State", "Fail");
                    }
                });
            }
        }
        else // 花钻石或花金币购买
        {
            // 检查是否有空的桌子
            var emptySlot = gameModel.FindEmptyTableSlot();
            // Without free table space nothing is bought in either currency. This check runs
            // before anything is charged.
            if (emptySlot == null)
            {
                Dispatch(GameEvent.ErrorMessage, ErrorMessageType.NoTableSlot);
                return;
            }

            var eVo = GetConfig<ElemtValue>(level);
            var goods = storeModel.GetGoodsByLevel(level);
            // The price includes the compounding per-purchase increase and the technology
            // discount.
            var price = goods.currentPrice;
            var diamond = 0;

            // 金币购买
            if (buyType == StoreModel.BuyType.Glod)
            {
                // The level cap is tested first, so MinusMoney, and its charge, runs only for
                // allowed levels. Failing either test ends the purchase with nothing placed.
                if (level > storeModel.MaxGlodCanBuyLevel || !stateModel.MinusMoney(price))
                {
                    if (isQuickBuy)
                    {
                        // 触发金币不足后的快速购买新手指引
                        Dispatch("QuickBuyGuideEvent");
                    }
                    // 金额不足
                    AnalysisManager.Instance.Event("CoinLacking", "Level", level);

                    return;
                }
                // Raising buyTimes makes the next gold price higher; diamond purchases leave it
                // unchanged.
                goods.buyTimes += 1;
            }

            // 钻石购买
            if (buyType == StoreModel.BuyType.Dimond)
            {
                // The diamond cost is the config's sanckDemond, unaffected by buyTimes or the
                // discount.
                if (level > storeModel.MaxDimondCanBuyLevel || !stateModel.MinusDiamond(eVo.sanckDemond))
                {
                    // 钻石不足
                    return;

                }
                // Used only in the analytics event below and stays 0 for gold purchases.
                diamond = eVo.sanckDemond;
                AnalysisManager.Instance.Event("DiamondUsed", "Type", "SnackLevel", "Count", eVo.sanckDemond);
            }

            // 放置一个Element到桌子上
            var element = new Element();
            element.Level = level;
            // The new element starts boxed and is marked as bought.
            element.state = Element.State.Boxing;
            element.sourceType = Element.SourceType.Buy;
            gameModel.AddElementOnTable(element, emptySlot);
            Dispatch(StoreEvent.OnBuyGoods, goods);
            AnalysisManager.Instance.Event("SnackOutput", "Type", key, "Level", level, "DiamondUsed", diamond);

            // 花金币买零食后，有概率直接1级+2级免费合成，随机获得1个更高级的零食（包括：暴击、模式生效、原图显示。）

            if (storeModel.CanFreeUpElementLv(element) && level >= 5 //合成出5级以上零食才有概率
                && level + 2 <= gameModel.MaxElementLevel && level + 2 <= GetConfig<ElemtValueCfg>().configs.Count
                && buyType == StoreModel.BuyType.Glod && Extend.RandomRange(stateModel.basicData.Crit, 0f, 0.1f))
            {
                //合出高级零食后，此零食不能再+1级
                storeModel.lastElementFreeLeveUpTime = TimeManager.Now;
                // Reached only when all of these hold: the purchase is in gold, the level is 5 or
                // above, CanFreeUpElementLv allows it, and the Extend.RandomRange roll on
                // basicData.Crit passes. Level + 2 must also fit both the game's max level and the
                // config table, so level 7 needs both limits to be at least 9. Listeners receive
                // the placed element.
                Dispatch(StoreEvent.OnCrit, element);
            }
        }
    }

    [ListenEventType(InputEvent.UpgradeElement)]
    private void OnUpgradeElement(Element element, bool isFree)
    {
        // Both paths swap the element for a reward two levels higher, so level 6 yields level 8.
        // The paid path does this only after CritDiamondPrice diamonds were deducted.
        if (isFree) 
        {
            gameModel.RemoveElementOnTable(element);
            GetModel<RewardModel>().AddReward(new RewardData() { type = RewardType.Element, value = element.Level + 2 });

            // The logged level is the one before the upgrade.
            AnalysisManager.Instance.Event("SnackOutput", "Type", "UpgradeElement", "Level", element.Level, "DiamondUsed", 0);

        }
        else if (stateModel.MinusDiamond(stateModel.basicData.CritDiamondPrice))
        {
            gameModel.RemoveElementOnTable(element);
            GetModel<RewardModel>().AddReward(new RewardData() { type = RewardType.Element, value = element.Level + 2 });

            AnalysisManager.Instance.Event("SnackOutput", "Type", "UpgradeElement", "Level", element.Level, "DiamondUsed", stateModel.basicData.CritDiamondPrice);

        }
        
    }

    // 快速购买货架中最贵的元素
    [ListenEventType(InputEvent.QuickBuy)]
    private void OnQuickBuy()
    {
        // The level comes from the BoxValue row keyed by the highest element level reached. It
        // then goes through the normal gold purchase with isQuickBuy set.
        var level = GetConfig<BoxValue>(gameModel.MaxElementLevel).QuickBuy;
        OnBuyElement(level, StoreModel.BuyType.Glod, true);
    }

    [ListenEventType(InputEvent.BuyBoosts)]
    private void OnBuyBoosts(Boosts boosts)
    {
        if (stateModel.MinusDiamond(boosts.diamond))
        {
            AnalysisManager.Instance.Event("DiamondUsed", "Type", "TimeMachine", "Count", boosts.diamond);
            // Pays the offline rate over the boost's hours counted in seconds: a rate of 5 over 2
            // hours gives 5 × 2 × 3600 = 36000 gold.
            var reward = gameModel.GetOffLineEarningSpeed() * boosts.hour * 3600;
            var rewardData = new RewardData() { type = RewardType.Glod, value = reward };
            GetModel<RewardModel>().AddReward(rewardData);
        }
    }

    [ListenEventType(GameEvent.OnElementMaxLevelUpdate)]
    private void OnElementMaxLevelUpdate(int level)
    {
        // The level argument is not used; the flag is set to the highest level buyable with
        // diamonds.
        storeModel.newElementFlag = storeModel.MaxDimondCanBuyLevel;
    }

    #endregion

    #region Store

    [ListenEventType(InputEvent.BuyGoods)]
    private void OnBuyGoods(GoodsPrice goods)
    {
        AnalysisManager.Instance.Event("Purchase", "GoodsID", goods.GoodsID, "State", "Show");
        // Only starts the store purchase; goods are granted later in ProcessPurchase or OnPayDone.
        UnityIAPManager.Instance.BuyProduct(goods.id.ToString());
    }

    [ListenEventType(InputEvent.BuyVip)]
    private void OnBuyVip()
    {
        // Exits without opening a purchase when the Vip flag already tests true.
        if (stateModel.Vip)
        {
            return;
        }

        // The VIP product is the first price row with GoodsKind 2; First throws if there is no
        // such row.
        var confs = GetConfig<GoodsPriceCfg>().configs.First(a=>a.GoodsKind==2);
        UnityIAPManager.Instance.BuyProduct(confs.id.ToString());
        AnalysisManager.Instance.Event("Member", "State", "Show");
    }

    [ListenEventType("OnPurchaseInitialized")]
    private void OnPurchaseInitialized()
    {
        //高级会员状态
        var conf = GetConfig<GoodsPriceCfg>().configs.Find(a => a.GoodsKind == 2);
        var info = UnityIAPManager.Instance.GetSubscriptionInfo(conf.id.ToString());
        // This can only clear VIP. A missing or inactive subscription turns it off, while an
        // active one leaves the stored flag as it is.
        if (info == null || info.isSubscribed() != UnityEngine.Purchasing.Result.True)
        {
            stateModel.Vip.Value = false;
        }
    }

    [ListenEventType("ProcessPurchase")]
    private void ProcessPurchase(string idStr)
    {
        // Product ids are numeric config ids. An empty or unparsable id, or one with no config
        // row, changes nothing.
        if (!string.IsNullOrEmpty(idStr) && int.TryParse(idStr, out int id))
        {
            var goodsPrice = GetConfig<GameConfig.GoodsPrice>(id);
            if (goodsPrice == null)
            {
                return;
            }

            // ProducType 2 is handled as the VIP product. Any other product grants its diamonds
            // and boost gold, each only when positive.
            if (goodsPrice.ProducType != 2)
            {
                if (goodsPrice.Goods > 0)
                {
                    RewardData reward = new RewardData() { type = RewardType.Dimond, value = goodsPrice.Goods };
                    GetModel<RewardModel>().AddReward(reward);
                }

                if (goodsPrice.BoostsTime > 0)
                {
                    // Uses the same conversion as OnBuyBoosts: BoostsTime hours times 3600 seconds
                    // times the offline earning rate.
                    var reward = gameModel.GetOffLineEarningSpeed() * goodsPrice.BoostsTime * 3600;
                    var rewardData = new RewardData() { type = RewardType.Glod, value = reward };
                    GetModel<RewardModel>().AddReward(rewardData);
                }

                AnalysisManager.Instance.Event("DiamondOutPut", "Type", "Purchase", "Count", goodsPrice.Goods);
                AnalysisManager.Instance.Event("Purchase", "GoodsID", goodsPrice.GoodsID, "State", "Success");
            }
            else
            {
                // The VIP rewards of 2 table slots and 2 shelf slots are granted once; a repeat
                // purchase while already VIP adds nothing.
                if (!stateModel.Vip.Value)
                {
                    stateModel.Vip.Value = true;
                    RewardModel rewardModel = GetModel<RewardModel>();
                    rewardModel.AddReward(new RewardData() { type = RewardType.TableSlot, value = 2 });
                    rewardModel.AddReward(new RewardData() { type = RewardType.ShelfSlot, value = 2 });
                    AnalysisManager.Instance.Event("Member", "State", "Success");
                    Singleton<SerializeManager>.Instance.SaveData();
                }
            }

            // Data is saved whenever a known product id was processed.
            Singleton<SerializeManager>.Instance.SaveData();
        }
    }

    [ListenEventType("OnPurchaseFailed")]
    private void OnPurchaseFailed(string id, PurchaseFailureReason p)
    {
        AnalysisManager.Instance.Event("Purchase", "GoodsID", id, "State", "Failed ,reason:" + p);
    }

    [ListenEventType(IApPEvent.OnPayDone)]
    private void OnPayDone(IAPResult result)
    {
        if (result.IsSuccess)
        {
            // This path finds the product by its GoodsID string instead of by the numeric id that
            // ProcessPurchase uses.
            string id = result["ProductID"];
            if (id != null)
            {
                var goodsPrice = GetConfig<GameConfig.GoodsPriceCfg>().configs.Find(x => x.GoodsID == id);
                if (goodsPrice == null)
                {
                    return;
                }

                // GoodsKind 1 gives diamonds only and GoodsKind 3 gives diamonds plus boost gold.
                // Other kinds grant nothing here but are still saved and logged.
                if (goodsPrice.GoodsKind == 1)
                {
                    RewardData reward = new RewardData() { type = RewardType.Dimond, value = goodsPrice.Goods };
                    GetModel<RewardModel>().AddReward(reward);
                }
                else if (goodsPrice.GoodsKind == 3)
                {
                    RewardData reward = new RewardData() { type = RewardType.Dimond, value = goodsPrice.Goods };
                    GetModel<RewardModel>().AddReward(reward);

                    var value = gameModel.GetOffLineEarningSpeed() * goodsPrice.BoostsTime * 3600;
                    reward = new RewardData() { type = RewardType.Glod, value = value };
                    GetModel<RewardModel>().AddReward(reward);
                }

                Singleton<SerializeManager>.Instance.SaveData();
                AnalysisManager.Instance.Event("DiamondOutPut", "Type", "Purchase", "Count", goodsPrice.Goods);
                AnalysisManager.Instance.Event("Purchase", "GoodsID", goodsPrice.GoodsID, "State", "Success");
            }
        }
        else
        {
            AnalysisManager.Instance.Event("Purchase", "GoodsID", string.Empty, "State", "Fail ,resason:" + result.Reason);
        }
    }

    [ListenEventType(IApPEvent.OnSubscribeDone)]
    private void OnSubscribeDone(IAPResult result)
    {
        if (result.IsSuccess)
        {
            string id = result["ProductID"];
            if (id != null)
            {
                // Same one-time VIP grant as in ProcessPurchase.
                if (!stateModel.Vip.Value)
                {
                    stateModel.Vip.Value = true;
                    RewardModel rewardModel = GetModel<RewardModel>();
                    rewardModel.AddReward(new RewardData() { type = RewardType.TableSlot, value = 2 });
                    rewardModel.AddReward(new RewardData() { type = RewardType.ShelfSlot, value = 2 });
                    AnalysisManager.Instance.Event("Member", "State", "Success");
                    Singleton<SerializeManager>.Instance.SaveData();
                }
            }
        }
        else
        {
            AnalysisManager.Instance.Event("Member", "State", "Fail ,reason:" + result.Reason);
        }
    }

    [ListenEventType(IApPEvent.OnRestoreDone)]
    private void OnRestoreDone(IAPResult result)
    {
        // A restore only checks the VIP subscription; the answer arrives in OnCheckSubscribe.
        IAPManager.Instance.CheckSubscribe("item_vip");
    }

    [ListenEventType(IApPEvent.OnCheckSubscribe)]
    private void OnCheckSubscribe(IAPResult result)
    {
        if (result.IsSuccess)
        {
            string id = result["ProductID"];
            string valueStr = result["Value"];
            if (id != null && valueStr != null)
            {
                // bool.Parse throws on any text other than true or false.
                bool vip = bool.Parse(valueStr);
                // As in OnPurchaseInitialized, this only removes VIP; a true answer does not set
                // it.
                if (id == "item_vip" && !vip)
                {
                    stateModel.Vip.Value = false;
                }
            }
        }
    }
    #endregion
}
