using System;
using UnityEngine;

namespace GameConfig
{
    /// <summary>
    /// One skin; id is Type * 100 + n, and n = 1 is the one owned from the start.
    /// </summary>
    [Serializable]
    public class AvatarInfo : IConfig
    {
        [SerializeField]
        int _id;
        public int id { get { return _id; } }

        /// <summary>An AvatarType value.</summary>
        public int Type;
        /// <summary>0 gold, 1 diamonds, 2 ad, below 0 not sold.</summary>
        public int BuyType;
        public int Price;
        public string Name;
        /// <summary>Sprite "Sprites/Avatar/{Icon}".</summary>
        public string Icon;
        /// <summary>Prefab "Prefabs/Avatar/{Model}".</summary>
        public string Model;
    }

    public class AvatarInfoCfg : Config<AvatarInfo>
    {
    }
}
