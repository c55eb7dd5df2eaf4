using System;
using UnityEngine;

namespace GameConfig
{
    /// <summary>
    /// One customer kind; id names its prefab "Prefabs/Actors/{id}".
    /// </summary>
    [Serializable]
    public class GuestVaule : IConfig
    {
        [SerializeField]
        int _id;
        public int id { get { return _id; } }

        /// <summary>Weight of the random pick.</summary>
        public float RefreshPro;
        public float MinSpeed;
        public float MaxSpeed;
    }

    public class GuestVauleCfg : Config<GuestVaule>
    {
    }
}
