/*
 * Holds a shop entry's level and purchase count and prices it: the base cost from the level's
 * config grows with each purchase, then the current technology discount is taken off.
 */
using GameConfig;
using System;
using System.Runtime.Serialization;

[Serializable]
public class Goods : Base, ISerializable
{
    [Serialize("level")]
    public int level { get; set; }

    [Serialize("buyTimes")]
    public int buyTimes { get; set; }

    public Goods()
    {
    }

    public Goods(SerializationInfo info, StreamingContext context)
    {
        // Fills the fields from info through Extend.Deserialize; GetObjectData writes them with
        // the matching Extend.Serialize call.
        Extend.Deserialize(this, info);
    }

    public double originalPrice 
    {
        get
        {
            float increase=0;
            if (level == 1)
            {
                increase = GetModel<StateModel>().basicData.increase1;
            }
            else
            {
                increase = GetModel<StateModel>().basicData.increase2;
            }
            // The cost compounds with each purchase. With sanckGold 100, increase 0.1 and buyTimes
            // 2 this gives 100 × 1.1² = 121. Level 1 uses increase1 and every other level uses
            // increase2.
            var gold = Vo.sanckGold * Math.Pow((1 + increase), buyTimes);
            return gold;
        }
    }

    /// <summary>
    /// 最终购买价格
    /// </summary>
    public double currentPrice
    {
        get
        {
            // A discount rate of 0.2 keeps 80% of the price, so 121 becomes 96.8. With no discount
            // row the rate is 0 and the full price stands.
            var discount = 1 - GetModel<TechnologyModel>().GetCurDiscountRate();
            var price = originalPrice * discount;
            return price;
        }
    }

    public ElemtValue Vo => GetConfig<ElemtValue>(level);

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Extend.Serialize(this, info);
    }
}
