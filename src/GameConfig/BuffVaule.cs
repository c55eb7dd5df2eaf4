using System;
using UnityEngine;

namespace GameConfig
{
    /// <summary>
    /// One buff: 1 earnings, 2 speed, 3 auto merge.
    /// </summary>
    [Serializable]
    public class BuffVaule : IConfig
    {
        [SerializeField]
        int _id;
        public int id { get { return _id; } }

        /// <summary>A BuffModel.BuffType value.</summary>
        public int BuffKind;
        /// <summary>Added to the multiplier, which starts at 1.</summary>
        public float Vaule;
        /// <summary>Seconds added per grant.</summary>
        public float BuffTime;
        /// <summary>Seconds left at most.</summary>
        public float BuffMaxTime;
    }

    public class BuffVauleCfg : Config<BuffVaule>
    {
    }
}
