/*
 * Serializable in-app purchase product record held in the init info's product list; PayType
 * defaults to Repurchase and Discount to 1.
 */
using UnityEngine;

namespace Dorrimex.IAP
{
    [System.Serializable]
    public class IAPBaseProductInfo
    {
        public string ProductID;
        public string ProductName;
        public string ProductDesc;
        public int Amount;
        public IAPPayType PayType = IAPPayType.Repurchase;
        public string ItemKey;
        public int Value;
        public float Discount = 1f;
        public int Reward;
    }
}
