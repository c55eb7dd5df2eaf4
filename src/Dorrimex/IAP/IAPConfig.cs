using System.Collections.Generic;
using UnityEngine;

namespace Dorrimex.IAP
{
    /// <summary>
    /// Store settings asset kept as a component on a Resources prefab and read through Ins, like
    /// ADConfig.
    /// </summary>
    public class IAPConfig : MonoBehaviour
    {
        private static IAPConfig _ins;

        public string AppID = string.Empty;
        public string Base64EncodedPublicKey = string.Empty;
        [Dorrimex.Inspector.Reorderable]
        public List<IAPBaseProductInfo> Products = new List<IAPBaseProductInfo>();

        /// <summary>
        /// Null when the asset is missing.
        /// </summary>
        public static IAPConfig Ins
        {
            get
            {
                if (_ins == null)
                {
                    _ins = Resources.Load<IAPConfig>("IAPConfig_Android");
                }
                return _ins;
            }
        }
    }
}
