using System;
using UnityEngine;

namespace GameConfig
{
    /// <summary>
    /// One time machine offer, ids from 1: diamonds for hours of offline earnings.
    /// </summary>
    [Serializable]
    public class Boosts : IConfig
    {
        [SerializeField]
        int _id;
        public int id { get { return _id; } }

        public string name;
        public string des;
        public int diamond;
        public int hour;
    }

    public class BoostsCfg : Config<Boosts>
    {
    }
}
