/*
 * Tests technology purchases made through InputEvent.BuyTechnology, collecting ErrorMessage
 * payloads into errors through OnError. It checks refusal when money is short and that only the
 * next level can be bought. It also checks how the Earnings and Discount levels feed BuffModel and
 * the store price.
 */
using System.Collections.Generic;
using GameConfig;
using Xunit;

public class TechnologyTests : GameTest
{
    readonly List<object> errors = new List<object>();

    /// <summary>
    /// Receives each ErrorMessage payload; AddListener refers to this method by the name "OnError".
    /// </summary>
    void OnError(object type)
    {
        errors.Add(type);
    }

    // Job 12: only the next level is bought, for its price; earnings raise the earnings factor, discount lowers snack prices;
    // too little money: refused with NoEnoughMoney.
    [Fact]
    public void Job12_BuyTechnology()
    {
        StartGame();
        EventManager.Instance.GetDispatcher<GameEvent>().AddListener(GameEvent.ErrorMessage, this, "OnError");
        var tech = Model<TechnologyModel>();
        var state = Model<StateModel>();
        var earnings1 = tech.GetTechnologyVo(TechnologyType.Earnings, 1);
        var discount1 = tech.GetTechnologyVo(TechnologyType.Discount, 1);

        // One below the level 1 Earnings price; the int cast matches the integer money compared
        // below.
        state.CurrentMoney.Value = (int)earnings1.BuffPrice - 1;
        Dispatch(InputEvent.BuyTechnology, earnings1);
        Assert.Equal(0, tech.curLevels[TechnologyType.Earnings]);
        Assert.Equal((int)earnings1.BuffPrice - 1, state.CurrentMoney.Value);
        Assert.NotEmpty(errors);
        Assert.All(errors, e => Assert.Equal(ErrorMessageType.NoEnoughMoney, e));

        state.CurrentMoney.Value = 10000000;
        // Level 2 before level 1 is refused, and the level stays 0.
        Dispatch(InputEvent.BuyTechnology, tech.GetTechnologyVo(TechnologyType.Earnings, 2));
        Assert.Equal(0, tech.curLevels[TechnologyType.Earnings]);
        Dispatch(InputEvent.BuyTechnology, earnings1);
        // Buying level 1 twice charges once, because after the first buy level 1 is no longer the
        // next level.
        Dispatch(InputEvent.BuyTechnology, earnings1);
        Assert.Equal(1, tech.curLevels[TechnologyType.Earnings]);
        Assert.Equal(10000000 - (int)earnings1.BuffPrice, state.CurrentMoney.Value);
        // Earnings level 1 sets the multiplier to 1 plus its BuffEffect, compared to 5 decimals.
        Assert.Equal(1 + earnings1.BuffEffect, Model<BuffModel>().GetValueByType(BuffModel.BuffType.EarningsMultiplied), 5);

        var price = Model<StoreModel>().GetGoodsByLevel(1).currentPrice;
        Dispatch(InputEvent.BuyTechnology, discount1);
        Assert.Equal(1, tech.curLevels[TechnologyType.Discount]);
        // Discount scales the current level 1 price by 1 minus its BuffEffect.
        Assert.Equal(price * (1 - discount1.BuffEffect), Model<StoreModel>().GetGoodsByLevel(1).currentPrice, 3);
    }
}
