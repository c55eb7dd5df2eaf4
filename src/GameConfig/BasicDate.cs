using System;
using UnityEngine;

namespace GameConfig
{
    /// <summary>
    /// Game-wide settings; the table holds one row, id 1.
    /// </summary>
    [Serializable]
    public class BasicDate : IConfig
    {
        [SerializeField]
        int _id;
        public int id { get { return _id; } }

        /// <summary>Table slots of a fresh game.</summary>
        public int DefaultField;
        /// <summary>Open shelf slots of a fresh game.</summary>
        public int DefaultShelf;
        /// <summary>Seconds between customers at rate 1.</summary>
        public float DefaultCustomerSpeed;
        /// <summary>Seconds between paper boxes.</summary>
        public float GetBoxSpacng;
        /// <summary>Seconds before a box opens by itself.</summary>
        public float BoxOpenTime;
        /// <summary>Share of sanckGold paid back for a deleted element.</summary>
        public float SaleElemt;
        /// <summary>Share of the earning speed paid while offline.</summary>
        public float OfflineRevenue;
        /// <summary>Hours of offline earnings at most.</summary>
        public int OfflineMax;
        /// <summary>Free spins a day.</summary>
        public int SkipLimit;
        /// <summary>Diamonds for a spin.</summary>
        public int SkipPrice;
        public int CritDiamondPrice;
        public int CharmPrice;
        public double InitialGold;
        public int InitialDiamonds;
        /// <summary>Price growth per purchase of level 1.</summary>
        public float increase1;
        /// <summary>Price growth per purchase of the other levels.</summary>
        public float increase2;
        /// <summary>Seconds between free snacks for an ad.</summary>
        public float StoreVideoSpacing;
        /// <summary>Seconds between free crit upgrades.</summary>
        public float LevelUpSpacing;
        public float Crit;
        /// <summary>Daily diamonds for VIP.</summary>
        public int MemberReward;
        public int UnlockSpin;
        public int UnlockTimeMechine;
        public int UnlockRank;
    }

    public class BasicDateCfg : Config<BasicDate>
    {
    }
}
