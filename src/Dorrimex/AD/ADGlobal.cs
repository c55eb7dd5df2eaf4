/*
 * Holds the default package name that ADAndroidBase passes to AndroidHelper.
 */
namespace Dorrimex.AD
{
    public class ADGlobal
    {
        public static string DefaultADPackageName = "com.Dorrimex.AD.ADManager";
    }
}
