/*
 * Keeps the player's saved state, such as level, diamonds, experience, gold, VIP and audio flags,
 * as TriggerValue fields that dispatch game events when they change. Spending goes through
 * MinusMoney and MinusDiamond. Each subtracts only when the balance covers the cost and otherwise
 * dispatches an error message. AddMoney raises both spendable and lifetime gold. A level change
 * looks up that level's config and turns it into diamond, gold and slot rewards handed to
 * RewardModel.
 */
using System.Runtime.Serialization;
using Dorrimex.AD;
using Dorrimex.Analysis;
using Dorrimex.IAP;
using GameConfig;
using System;
using System.Collections.Generic;
using System.Numerics;

[Serializable]
public class StateModel : Model
{
    /// <summary>
    /// 等级
    /// </summary>
    [Serialize("Level")]
    public readonly TriggerValue<int> Level = new TriggerValue<int>(1);

    /// <summary>
    /// 钻石(总共多少钻石)
    /// </summary>
    [Serialize("Diamond")]
    public readonly TriggerValue<long> Diamond = new TriggerValue<long>();

    /// <summary>
    /// 经验值
    /// </summary>
    [Serialize("Exp")]
    public readonly TriggerValue<double> Exp = new TriggerValue<double>();

    /// <summary>
    /// 奖励倍率
    /// </summary>
    [Serialize("multiple")]
    public readonly TriggerValue<float> multiple = new TriggerValue<float>();

    /// <summary>
    /// 离线收益
    /// </summary>
    [Serialize("OffLineReward")]
    public readonly TriggerValue<double> OffLineReward = new TriggerValue<double>(0);

    /// <summary>
    /// Vip
    /// </summary>
    [Serialize("vip")]
    public readonly TriggerValue<bool> Vip = new TriggerValue<bool>(false);

    /// <summary>
    /// Starts at DateTime.MaxValue until a leave time is stored.
    /// </summary>
    [Serialize("LastLeaveTime")]
    public DateTime LastLeaveTime { get; set; } = DateTime.MaxValue;

    [Serialize("bgmState")]
    public TriggerValue<bool> bgmState = new TriggerValue<bool>(true);

    [Serialize("clipState")]
    public TriggerValue<bool> clipState = new TriggerValue<bool>(true);

    [Serialize("BoxTimer")]
    public float BoxTimer { get; set; }

    private BasicDate _basicData;
    /// <summary>
    /// Read from config row 1 on first access and cached for the model's lifetime.
    /// </summary>
    public BasicDate basicData => _basicData ?? (_basicData = GetConfig<BasicDate>(1));

    /// <summary>
    /// 当前金币
    /// </summary>
    [Serialize("CurrentMoney")]
    public TriggerValue<BigInteger> CurrentMoney = new TriggerValue<BigInteger>();

    /// <summary>
    /// 总共赚到的钱
    /// </summary>
    [Serialize("TotleMoney")]
    public readonly TriggerValue<BigInteger> TotalMoney = new TriggerValue<BigInteger>();

    /// <summary>
    /// Equals the number of rows in the level config.
    /// </summary>
    public int MaxLevel => GetConfig<LevelValueCfg>().configs.Count;

    public StateModel()
    {
        SetTriggers();
    }

    /// <summary>
    /// The triggers are wired here as well, because deserialization goes through this constructor
    /// instead of the parameterless one.
    /// </summary>
    public StateModel(SerializationInfo info, StreamingContext context) : base(info, context)
    {
        SetTriggers();
    }

    public bool MinusMoney(double value)
    {
        // The BigInteger conversion drops the fraction, so a price of 99.9 charges 99.
        var minusValue = new BigInteger(value);
        if (CurrentMoney.Value >= minusValue)
        {
            CurrentMoney.Value -= minusValue;
            return true;
        }
        Dispatch(GameEvent.ErrorMessage, ErrorMessageType.NoEnoughMoney);
        return false;
    }

    public void AddMoney(double value)
    {
        var addValue = new BigInteger(value);
        // Both totals receive the same amount. MinusMoney reduces only CurrentMoney, so TotalMoney
        // keeps counting everything earned.
        CurrentMoney.Value += addValue;
        TotalMoney.Value += addValue;
    }

    public bool MinusDiamond(long value)
    {
        if (Diamond.Value >= value)
        {
            Diamond.Value -= value;
            return true;
        }
        Dispatch(GameEvent.ErrorMessage, ErrorMessageType.NoEnoughDiamond);
        return false;
    }

    private void SetTriggers()
    {
        Diamond.OnValueChange += (v1, v2) => { Dispatch(GameStateEvent.OnDiamondUpdate, v1, v2); };
        Exp.OnValueChange += (v1, v2) => { Dispatch(GameStateEvent.OnExpUpdate, v1, v2); };
        Vip.OnValueChange += (v1, v2) => { Dispatch(GameStateEvent.OnVipChange); };
        CurrentMoney.OnValueChange += (v1, v2) => { Dispatch(GameStateEvent.OnMoneyUpdate); };
        Level.OnValueChange += (v1, v2) =>
        {
            // v2 is the new level, so the rewards come from the row of the level just reached.
            var cfg = GetConfig<LevelValue>(v2);
            var rewardModel = GetModel<RewardModel>();
            var rewards = new List<RewardData>();
            // 钻石奖励
            if (cfg.DiamondsReward > 0)
            {
                // The diamond reward is queued by level id in levelDiamonds instead of being added
                // to the rewards list with the others.
                rewardModel.levelDiamonds.Add(cfg.id);
                AnalysisManager.Instance.Event("TaskGiftGet");
                Dispatch(GameStateEvent.OnGetLevelReward);
            }
            // 金币奖励
            if (cfg.GoldRewards > 0.0)
            {
                rewards.Add(new RewardData() { type = RewardType.Glod, value = cfg.GoldRewards });
            }
            // 货架数量增加
            if (cfg.ShelfField > 0)
            {
                rewards.Add(new RewardData() { type = RewardType.ShelfSlot, value = cfg.ShelfField });
            }
            // 桌面数量增加
            if (cfg.SyntheticField > 0)
            {
                rewards.Add(new RewardData() { type = RewardType.TableSlot, value = cfg.SyntheticField });
            }
            // Listeners get the new level and the reward list before RewardModel applies it.
            Dispatch(GameStateEvent.OnLevelUpdate, v2, rewards);
            rewardModel.AddRewards(rewards);
        };
    }
}
