/*
 * Login and payment channel codes; payment providers use 1–2 and 100–102, with -1 unknown and 999
 * other.
 */
namespace Dorrimex.SDK
{
    public enum SDKLoginType
    {
        Channel = 0,
        QQ = 1,
        WeChat = 2
    }
    public enum SDKPayType
    {
        Unknown=-1,
        GooglePlay = 1,
        AppStore = 2,
        AliPay = 100,
        WeChat = 101,
        QQ = 102,
        Other = 999
    }
}
