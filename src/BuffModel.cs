/*
 * Holds the active buffs keyed by config id and turns them into multipliers. AddBuff starts or
 * extends a buff's timer, BuffController counts the timers down and calls RemoveBuff, and each
 * change dispatches a BuffEvent. GetValueByType combines buff values with VIP and technology
 * bonuses into the factors that GameController and GameModel read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using UnityEngine;
[System.Serializable]
public class BuffModel : Model
{
    public enum BuffType
    {
        /// <summary>
        /// 收益倍率增加
        /// </summary>
        EarningsMultiplied = 1,
        /// <summary>
        /// 速度增加
        /// </summary>
        SpeedMultiplied = 2,
        /// <summary>
        /// 自动合成
        /// </summary>
        AutoMerge = 3,
    }

    [Serialize(nameof(buffs))]
    public readonly Dictionary<int, BuffData> buffs = new Dictionary<int, BuffData>();

    public BuffModel(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    public BuffModel()
    {

    }

    /// <summary>
    /// A new id starts at the config's BuffTime. A repeat adds another BuffTime, capped at
    /// BuffMaxTime: 100 s left plus 60 with a max of 150 gives 150.
    /// </summary>
    public void AddBuff(int id)
    {
        if (!this.buffs.ContainsKey(id))
        {
            BuffData data = new BuffData { id = id };
            data.timer = data.Vo.BuffTime;
            this.buffs.Add(id, data);
            this.Dispatch<BuffEvent>(BuffEvent.OnAddBuff, data);
        }
        else
        {
            BuffData data = this.buffs[id];
            data.timer += data.Vo.BuffTime;

            data.timer = Mathf.Min(data.Vo.BuffMaxTime, data.timer);
            this.Dispatch<BuffEvent>(BuffEvent.OnBuffUpdate, data);
        }
    }

    public bool HasBuff(BuffType buffType)
    {
        return this.GetBuffsByType(buffType).Count > 0;
    }

    public void RemoveBuff(int id)
    {
        if (buffs.ContainsKey(id))
        {
            BuffData buff = buffs[id];
            buffs.Remove(id);
            this.Dispatch(BuffEvent.OnRemoveBuff, buff);
        }
    }

    /// <summary>
    /// 更具类型获得加成
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public float GetValueByType(BuffType type)
    {
        // The multiplier is additive and starts at 1. Two earnings buffs of 0.5, VIP (+0.2) and a
        // technology rate of 0.1 give 1 + 1 + 0.2 + 0.1 = 2.3.
        var list = buffs.Where(a => a.Value.Vo.BuffKind == (int)type).Select(a => a.Value);
        float value = 1;
        foreach (var item in list)
        {
            value += item.Vo.Vaule;
        }

        if (this.GetModel<StateModel>().Vip)
        {
            if (type == BuffType.EarningsMultiplied)//vip 收益
            {
                value += 0.2f;
            }
            else if (type == BuffType.SpeedMultiplied)//vip 速度
            {
                value += 0.5f;
            }
        }

        // Only the earnings type gets the technology rate, and only when that rate is positive.
        if (type == BuffType.EarningsMultiplied)
        {
            float addvalue = this.GetModel<TechnologyModel>().GetCurEarningsRate();
            if (addvalue > 0)
            {
                value += addvalue;
            }
        }

        return value;
    }
    /// <summary>
    /// 获得最长时间类型的buff
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public float GetBuffTimeByType(BuffType type)
    {
        var list = GetBuffsByType(type);
        // -1 means no buff of this type is active; otherwise the longest remaining timer is
        // returned.
        float value = -1;
        if (list.Count > 0)
        {
            value = list.Max(a => a.timer);
        }
        return value;
    }

    public List<BuffData> GetBuffsByType(BuffType type)
    {
        return buffs.Where(a => a.Value.Vo.BuffKind == (int)type).Select(a => a.Value).ToList();
    }
}
