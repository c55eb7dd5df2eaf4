using System;
using UnityEngine;

namespace GameConfig
{
    /// <summary>
    /// One snack level; id is the level, 1 to the row count without gaps.
    /// </summary>
    [Serializable]
    public class ElemtValue : IConfig
    {
        [SerializeField]
        int _id;
        public int id { get { return _id; } }

        /// <summary>Gold price before purchase growth and discount.</summary>
        public double sanckGold;
        public int sanckDemond;
        /// <summary>Gold a customer pays for it.</summary>
        public double sanckEarning;
        /// <summary>Gold per second while on sale.</summary>
        public float SecondEarning;
        /// <summary>Customer rate added while on sale.</summary>
        public float GuestReflash;
        /// <summary>Experience for merging two of this level.</summary>
        public double ExpGet;
        /// <summary>Gold for reaching this level the first time.</summary>
        public double SanckReward;
        public string SanckName;
        public string IconName;
        public string ShadowName;
        public float CharmUp;
        public float EarningUp;
    }

    public class ElemtValueCfg : Config<ElemtValue>
    {
    }
}
