namespace Dorrimex.IAP
{
    /// <summary>
    /// Values step by 10 and none is 0, so default(IAPPayType) matches no member.
    /// </summary>
    public enum IAPPayType
    {
        /// <summary>
        /// 消耗型商品
        /// </summary>
        Repurchase = 10,
        /// <summary>
        /// 非消耗型商品
        /// </summary>
        Permanent = 20,
        /// <summary>
        /// 订阅型商品
        /// </summary>
        Subscription = 30,
        /// <summary>
        /// 观看广告获得商品
        /// </summary>
        RewardVideo = 40

    }
    /// <summary>
    /// Values are explicit, 0 to 5.
    /// </summary>
    public enum IApPEvent
    {
        OnInit = 0,
        OnPayDone = 1,
        OnPayOnceDone = 2,
        OnSubscribeDone = 3,
        OnRestoreDone = 4,
        OnCheckSubscribe = 5
    }
}
