using System;
using UnityEngine;

namespace GameConfig
{
    /// <summary>
    /// One leaderboard entry; rows are sorted by TotalEarnings, highest first.
    /// </summary>
    [Serializable]
    public class Rank : IConfig
    {
        [SerializeField]
        int _id;
        public int id { get { return _id; } }

        public int PlayID;
        public double TotalEarnings;
    }

    public class RankCfg : Config<Rank>
    {
    }
}
