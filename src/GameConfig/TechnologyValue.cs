using System;
using UnityEngine;

namespace GameConfig
{
    /// <summary>
    /// One technology level; a row per type and level, levels from 1.
    /// </summary>
    [Serializable]
    public class TechnologyValue : IConfig
    {
        [SerializeField]
        int _id;
        public int id { get { return _id; } }

        /// <summary>A TechnologyType value.</summary>
        public int BuffName1;
        public int Level;
        public double BuffPrice;
        /// <summary>Total effect at this level.</summary>
        public float BuffEffect;
        public string Buffdesc;
        public string Icon;
    }

    public class TechnologyValueCfg : Config<TechnologyValue>
    {
    }
}
