/*
 * Ad placement positions; ADLocation has Top 0 and Bottom 2, matching ShowLocType.
 */
namespace Dorrimex.AD
{
    public enum ShowLocType
    {
        Top = 0,
        Middle = 1,
        Bottom = 2
    }
    public enum ADLocation
    {
        Top, Bottom = 2
    }
}
