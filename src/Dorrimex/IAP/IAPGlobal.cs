/*
 * Holds a mutable static string naming the default purchase handler type.
 */
namespace Dorrimex.IAP
{
    public static class IAPGlobal
    {
        /// <summary>
        /// 默认物品内购脚本
        /// </summary>
        public static string DefaultIAPPackageName = "com.Dorrimex.IAP.IAPManager";
    }
}
