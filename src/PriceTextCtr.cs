/*
 * Writes a price into the Text on this object. By default it turns red when the player cannot
 * afford it: gold is compared with CurrentMoney as a BigInteger, and diamonds with Diamond. Init
 * lazily caches the Text and its starting colour on the first SetValue, so the normal colour can
 * be restored after a red display.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 价值显示
/// </summary>
public class PriceTextCtr : MonoBehaviour
{
    bool isInit;
    Color color;
    Text text;

    void Init()
    {
        if (isInit)
        {
            return;
        }
        isInit = true;
        text = GetComponent<Text>();
        // The colour captured here is the one restored whenever the price is affordable or
        // colouring is off.
        color = text.color;
    }

    /// <param name="setColor">是否根据能否购买设置文本颜色</param>
    public void SetValue(StoreModel.BuyType type, double value, bool setColor = true)
    {
        Init();
        var stateModel = Singleton<ModelManager>.Instance.GetModel<StateModel>();
        string valueText = string.Empty;
        switch (type)
        {
            case StoreModel.BuyType.Glod:
                valueText = Extend.NumberToString(value);
                if (setColor)
                {
                    // Converting the double to BigInteger drops any fraction; for example, a price
                    // of 99.9 is compared as 99.
                    if (stateModel.CurrentMoney.Value >= new System.Numerics.BigInteger(value))
                    {
                        text.color = color;
                    }
                    else
                    {
                        text.color = Color.red;
                    }
                }
                break;
            case StoreModel.BuyType.Dimond:
                valueText = value.ToString();
                if (setColor)
                {
                    if (stateModel.Diamond.Value >= value)
                    {
                        text.color = color;
                    }
                    else
                    {
                        text.color = Color.red;
                    }
                }
                break;
            // Other buy types show the raw number and, when setColor is true, leave the colour as
            // it was.
            default:
                valueText = value.ToString();
                break;
        }
        // With colouring off, the original colour is restored so an earlier red does not remain.
        if (!setColor)
        {
            text.color = color;
        }
        text.text = valueText;
    }
}
