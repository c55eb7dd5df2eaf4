using System;
using UnityEngine;

namespace GameConfig
{
    /// <summary>
    /// One store product; id is the product id the store knows.
    /// </summary>
    [Serializable]
    public class GoodsPrice : IConfig
    {
        [SerializeField]
        int _id;
        public int id { get { return _id; } }

        /// <summary>Product id of the native store path.</summary>
        public string GoodsID;
        /// <summary>1 diamonds, 2 VIP, 3 gift.</summary>
        public int GoodsKind;
        /// <summary>0 consumable, 2 subscription.</summary>
        public int ProducType;
        /// <summary>Diamonds granted.</summary>
        public int Goods;
        /// <summary>Hours of offline earnings granted.</summary>
        public float BoostsTime;
        public string Price;
        public int HotLabel;
        public string TagName;
        public string Icon;
        /// <summary>Hours between gift offers.</summary>
        public float Interval;
        /// <summary>Hours a gift offer shows.</summary>
        public float ShowTime;
    }

    public class GoodsPriceCfg : Config<GoodsPrice>
    {
    }
}
