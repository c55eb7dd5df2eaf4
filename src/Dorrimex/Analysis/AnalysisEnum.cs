/*
 * Explicit code values for analytics mission kinds, account sources and gender, with -1 for
 * unknown and 100 or 999 as catch-alls.
 */
namespace Dorrimex.Analysis
{
    public enum MissionType
    {
        Unknown = -1,
        Guide = 0,
        Daily = 1,
        Weekly = 2,
        Monthly = 3,
        Activity = 4,
        Story = 5,
        Challenge = 6,
        Other = 100
    }
    public enum AccountType
    {
        Default = 0,
        QQ=1,
        WeChat=2,
        Google=3,
        Other=999
    }

    public enum GenderType
    {
        Unknown=-1,
        Male = 0,
        Female=1
    }
}
