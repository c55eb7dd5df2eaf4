/*
 * Holds pending rewards in order, along with the lottery count, VIP diamonds and the
 * first-free-lottery flag. AddReward appends and dispatches OnAddReward. GetReward returns the
 * oldest entry without removing it, and RemoveReward reports whether an entry was still there to
 * take.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

//奖励模块-即将发生的奖励
[Serializable]
public class RewardModel : Model
{
    [Serialize("rewards", false)]
    public readonly List<RewardData> rewards = new List<RewardData>();

    [Serialize("FirstFreeLottery", false)]
    public bool FirstFreeLottery = true;

    [Serialize("LotteryTimes", false)]
    public int LotteryTimes { get; set; }

    [Serialize("VipDiamondReward", false)]
    public TriggerValue<int> VipDiamondReward = new TriggerValue<int>(0);

    [Serialize("levelDiamonds", false)]
    public readonly List<int> levelDiamonds = new List<int>();

    public RewardModel() : base()
    {

    }
    public RewardModel(SerializationInfo info, StreamingContext context) : base(info, context)
    {

    }
    public RewardData GetReward()
    {
        if (rewards.Count > 0)
        {
            return rewards[0];
        }
        return null;
    }

    #region Boost处理
    public void AddBoostsReward(int hours)
    {
        // Gold for a boost equals speed × hours × 3600; at 10 per second and 2 hours, that is
        // 72000.
        var value = GetModel<GameModel>().GetOffLineEarningSpeed() * hours * 3600d;
        var reward = new RewardData()
        {
            type = RewardType.Glod,
            value = value
        };
        AddReward(reward);
    }
    #endregion

    #region 公共处理
    public void AddReward(RewardData reward)
    {
        rewards.Add(reward);
        Dispatch(RewardEvent.OnAddReward, reward);
    }

    /// <summary>
    /// The parameter hides the field of the same name, so the loop reads the argument, while
    /// AddReward writes to the field.
    /// </summary>
    public void AddRewards(List<RewardData> rewards)
    {
        foreach (var item in rewards)
        {
            AddReward(item);
        }
    }

    public bool RemoveReward(RewardData reward)
    {
        return rewards.Remove(reward);
    }
    #endregion
}
