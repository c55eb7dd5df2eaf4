/*
 * Stores the owned level for each technology type and answers questions about it from the
 * technology config, matched by BuffName1 and Level. A row counts as owned at or below the current
 * level, buyable exactly one above it and locked beyond that. The discount and earnings rates come
 * from the row of the current level.
 */
using GameConfig;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

[Serializable]
public class TechnologyModel : Model
{
    [Serialize("curLevels")]
    public readonly Dictionary<TechnologyType, int > curLevels = new Dictionary<TechnologyType, int>();

    public TechnologyModel()
    {
        // Both types start at level 0; the deserialization constructor adds no entries of its own.
        curLevels.Add(TechnologyType.Discount, 0);
        curLevels.Add(TechnologyType.Earnings, 0);
    }

    public TechnologyModel(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    public TechnologyValue GetCurTechnologyVo(TechnologyType type)
    {
        return GetConfig<TechnologyValueCfg>().configs.Find(a => a.BuffName1 == (int)type && a.Level == curLevels[type]);
    }

    public List<TechnologyValue> GetCurTechnologys()
    {
        var ret = new List<TechnologyValue>();
        var cfgs = GetConfig<TechnologyValueCfg>().configs;
        foreach (var pair in curLevels)
        {
            // Types whose current level has no config row are left out of the list.
            var vo = cfgs.Find(a => a.BuffName1 == (int)pair.Key && a.Level == pair.Value);
            if (vo != null)
            {
                ret.Add(vo);
            }
        }
        return ret;
    }

    public bool IsOwned(TechnologyValue value)
    {
        TechnologyType type = (TechnologyType)value.BuffName1;
        int curLevel = curLevels[type];
        // With curLevel 2, levels 1 and 2 are owned, 3 can be bought, and 4 and up are locked. A
        // type missing from curLevels throws KeyNotFoundException.
        return value.Level <= curLevel;
    }

    public bool IsLock(TechnologyValue value)
    {
        TechnologyType type = (TechnologyType)value.BuffName1;
        int curLevel = curLevels[type];
        return value.Level > curLevel + 1;
    }

    public bool IsCanBuy(TechnologyValue value)
    {
        TechnologyType type = (TechnologyType)value.BuffName1;
        int curLevel = curLevels[type];
        return value.Level == curLevel + 1;
    }

    public float GetCurEarningsRate()
    {
        var vo = GetCurTechnologyVo(TechnologyType.Earnings);
        // Returns 0 when no row matches the current level, as at level 0 unless the config holds a
        // level 0 row.
        return vo != null ? vo.BuffEffect : 0;
    }

    public float GetCurDiscountRate()
    {
        var vo = GetCurTechnologyVo(TechnologyType.Discount);
        return vo != null ? vo.BuffEffect : 0;
    }

    public TechnologyValue GetTechnologyVo(TechnologyType type,int level)
    {
        return GetConfig<TechnologyValueCfg>().configs.Find(a => a.BuffName1 == (int)type && a.Level == level);
    }
}
