using System;
using UnityEngine;

namespace GameConfig
{
    /// <summary>
    /// One player level; id is the level, 1 to the row count without gaps. exp is needed to
    /// leave the level, the rewards are paid on reaching it.
    /// </summary>
    [Serializable]
    public class LevelValue : IConfig
    {
        [SerializeField]
        int _id;
        public int id { get { return _id; } }

        public double exp;
        public int DiamondsReward;
        public double GoldRewards;
        public int ShelfField;
        public int SyntheticField;
    }

    public class LevelValueCfg : Config<LevelValue>
    {
    }
}
