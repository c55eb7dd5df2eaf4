/*
 * Empty iOS purchase class; all behavior comes from IAPBase.
 */
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Dorrimex.SDK;

namespace Dorrimex.IAP
{
    public class IAPiOSBase : IAPBase
    {
    }
}
