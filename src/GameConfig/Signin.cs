using System;
using UnityEngine;

namespace GameConfig
{
    /// <summary>
    /// One sign-in day, 1 to 7; types are SigninRewardType values, the second pair pays on day 7.
    /// </summary>
    [Serializable]
    public class Signin : IConfig
    {
        [SerializeField]
        int _id;
        public int id { get { return _id; } }

        public int type;
        public int value;
        public int type2;
        public int value2;
    }

    public class SigninCfg : Config<Signin>
    {
    }
}
