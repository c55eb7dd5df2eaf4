/*
 * Holds the store's per-level goods records and the timestamps that throttle ad-rewarded offers,
 * and derives the buy-level caps and the daily gift window. The ad checks pair a cooldown,
 * measured from a stored time against spacing values in StateModel's basic data, with the
 * rewarded-video readiness of the ad manager. The caps come from GameModel's maximum element level
 * and its count of top-level elements.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

[Serializable]
public class StoreModel : Model {
    public enum BuyType {Glod, Dimond, AdReward, Guide}
    [Serialize("datas", false)]
    readonly List<Goods>            datas;
    [Serialize("lastVideoTime", false)]
    public DateTime                 lastVideoTime;
    [Serialize("lastElementFreeLeveUpTime", false)]
    public DateTime                 lastElementFreeLeveUpTime;
    [Serialize("newElementFlag", false)]
    public int                      newElementFlag;

    public StoreModel () {
        datas                               = new List<Goods>();
    }
    public StoreModel(SerializationInfo info, StreamingContext context) : base(info, context) {

    }
    // 检测是否能通过广告购买元素
    public bool CanBuyElementByFree(int level) {
        StateModel mStateModel              = GetModel<StateModel>();
        TimeSpan span                       = TimeManager.Now - this.lastVideoTime;
        // The comparison is strict, so the offer reopens only after the spacing has fully passed.
        bool timeFlag                       = span.TotalSeconds > mStateModel.basicData.StoreVideoSpacing;
        // Besides the cooldown and a ready video, free element purchases need level 5 or higher.
        return timeFlag 
            && level >= 5
            && Dorrimex.AD.ADManager.Instance.IsRewardedVideoReady();
    }

    // 检测是否能通过广告购买元素升级
    public bool CanFreeUpElementLv(Element element) {
        StateModel mStateModel              = GetModel<StateModel>();
        TimeSpan span                       = TimeManager.Now - lastElementFreeLeveUpTime;
        bool timeFlag                       = span.TotalSeconds > mStateModel.basicData.LevelUpSpacing;
        return timeFlag
            && Dorrimex.AD.ADManager.Instance.IsRewardedVideoReady();
    }

    public int MaxDimondCanBuyLevel {
        get {
            int globMaxLevel                = this.GetModel<GameModel>().MaxElementLevel;
            int configMaxLevel              = this.GetConfig<GameConfig.ElemtValueCfg>().configs.Count;
            TriggerValue<int> topLevelCount = this.GetModel<GameModel>().maxLvElementCount;
            int levelCanBuy                 = 0;
            // With globMaxLevel 10, a count of 6 gives 9 and a count of 3 gives 8; the result
            // never drops below 2.
            if (topLevelCount >= 9)
                levelCanBuy                 = globMaxLevel;
            else if (topLevelCount >= 5)
                levelCanBuy                 = globMaxLevel - 1;
            else
                levelCanBuy                 = globMaxLevel - 2;
            return Mathf.Max(2, levelCanBuy);
        }
    }
    public int MaxGlodCanBuyLevel {
        get {
            // The gold cap sits two below the diamond cap, so a diamond cap of 8 gives 6 and a cap
            // of 3 gives 2.
            int levelCanBuy                 = MaxDimondCanBuyLevel - 2;
            return Mathf.Max(2, levelCanBuy);
        }
    }
    public Goods GetGoodsByLevel(int level) {
        Goods goods                         = datas.Find(a => a.level == level);

        // 如果没有该等级记录且等级在配置等级内，填充数据
        if (goods == null && level <= this.GetConfig<GameConfig.ElemtValueCfg>().configs.Count) {
            goods                           = new Goods{level = level};
            datas.Add(goods);
        }

        return goods;
    }
    public bool IsGiftOpen()
    {
        return GetLeftGiftTime() > 0;
    }
    const float Hour_Second             = 3600;
    public float GetLeftGiftTime() {
        GameConfig.GoodsPrice good      = GetGiftData();
        if (good == null)
            return 0;
        DateTime now                    = TimeManager.Now;
        if (good.Interval <= 0 || good.ShowTime <= 0)
            return 0;
        // With Interval 6 and ShowTime 2 at 13:30, the cycle is 2.25, the window ends at hour 14,
        // and this returns 1800 seconds.
        double curGiftCycle             = now.TimeOfDay.TotalHours / good.Interval;
        float giftEndHour               = Mathf.FloorToInt((float)curGiftCycle) * good.Interval + good.ShowTime;
        if (giftEndHour > now.TimeOfDay.TotalHours) {
            return Hour_Second * (giftEndHour - (float)now.TimeOfDay.TotalHours);
        }
        return 0;
    }
    public GameConfig.GoodsPrice GetGiftData()
    {
        // The first price config whose GoodsKind is 3 is the gift, and this is null when there is
        // none.
        return this.GetConfig<GameConfig.GoodsPriceCfg>().configs.Find(a => a.GoodsKind == 3);
    }
}
