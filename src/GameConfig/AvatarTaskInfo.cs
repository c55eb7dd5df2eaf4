using System;
using UnityEngine;

namespace GameConfig
{
    /// <summary>
    /// One skin task: own Count skins of Type to claim Num gold (RewardType 0) or diamonds.
    /// </summary>
    [Serializable]
    public class AvatarTaskInfo : IConfig
    {
        [SerializeField]
        int _id;
        public int id { get { return _id; } }

        /// <summary>An AvatarType value.</summary>
        public int Type;
        public int Count;
        public string Des;
        public int RewardType;
        public double Num;
    }

    public class AvatarTaskInfoCfg : Config<AvatarTaskInfo>
    {
    }
}
