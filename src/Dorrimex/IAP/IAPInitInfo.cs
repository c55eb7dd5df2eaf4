/*
 * Carries the product list an IAP backend is initialized with; the list starts empty and is
 * reorderable in the inspector.
 */
using UnityEngine;
using Dorrimex.Inspector;
using Dorrimex.IAP;
using System.Collections.Generic;

namespace Dorrimex.IAP
{
    /// <summary>
    /// IAP初始化的相关参数，主要为商品列表，其中IAPProductInfo为SDK级别的参数类型为IAPInitInfo
    /// </summary>
    [System.Serializable]
    public class IAPInitInfo : SDK.SDKInfo
    {
        [Dorrimex.Inspector.Reorderable]
        public List<IAPBaseProductInfo> Products = new List<IAPBaseProductInfo>();
    }
}
