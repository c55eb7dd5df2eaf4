using System;
using UnityEngine;

namespace GameConfig
{
    /// <summary>
    /// Box and quick-buy levels; id is the highest snack level reached.
    /// </summary>
    [Serializable]
    public class BoxValue : IConfig
    {
        [SerializeField]
        int _id;
        public int id { get { return _id; } }

        /// <summary>Level of the paper box snack.</summary>
        public int PaperBoxReward;
        /// <summary>Level of the gift box snack.</summary>
        public int GoldBoxReward;
        /// <summary>Level bought by the quick-buy button.</summary>
        public int QuickBuy;
    }

    public class BoxValueCfg : Config<BoxValue>
    {
    }
}
