using System;
using UnityEngine;

namespace GameConfig
{
    /// <summary>
    /// One wheel slot, ids from 1; type is a RewardType value.
    /// </summary>
    [Serializable]
    public class Lottery : IConfig
    {
        [SerializeField]
        int _id;
        public int id { get { return _id; } }

        /// <summary>Weight of the random pick.</summary>
        public int probability;
        public int type;
        /// <summary>Amount, or hours of offline earnings for CriticalHit.</summary>
        public double value;
        public string des;
    }

    public class LotteryCfg : Config<Lottery>
    {
    }
}
