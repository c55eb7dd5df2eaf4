/*
 * Drives a full game through the player loop and counts OnAddCustomer events to check when
 * customers arrive and what they pay. The count is compared with the interval the config and buffs
 * give, first with no goods on sale, then with one element on a shelf, with a speed buff, and
 * after the element is clicked. A hand-made customer then takes the shelf goods, and sending it
 * out must add its cost times the earnings buff to the money.
 */
using System.Collections.Generic;
using System.Numerics;
using GameConfig;
using UnityEngine;
using Xunit;

public class CustomerTests : GameTest
{
    int customers;

    void OnAddCustomer()
    {
        customers++;
    }

    // Job 8: customers come only while goods are on sale, at DefaultCustomerSpeed / (speed buff + GuestReflash);
    // each pays its goods' earnings times the earnings buff.
    [Fact]
    public void Job8_CustomersBuyAndPay()
    {
        StartGame();
        // The listener is given as this object plus a method name string, so the string must stay
        // equal to the counter method's name.
        EventManager.Instance.GetDispatcher<GameEvent>().AddListener(GameEvent.OnAddCustomer, this, "OnAddCustomer");
        var game = Model<GameModel>();
        var state = Model<StateModel>();
        var buffs = Model<BuffModel>();
        Player.Run(10);
        Assert.Equal(0, customers);

        var e = new Element() { Level = 1, state = Element.State.Idle };
        game.AddElementOnTable(e, game.tableSlots[0]);
        var shelfSlot = game.FindEmptyShelfSlot();
        Dispatch(InputEvent.DropElementToShelf, e, shelfSlot);
        float interval = state.basicData.DefaultCustomerSpeed / (1 + e.Vo.GuestReflash);
        Player.Run(20);
        // A tolerance of one either way allows for where the first arrival falls; for example, an
        // interval of 4 over 20 seconds expects 5, so 4 to 6 passes.
        Assert.InRange(customers, (int)(20 / interval) - 1, (int)(20 / interval) + 1);

        // The counter is reset so each phase is measured on its own.
        customers = 0;
        buffs.AddBuff(2);
        interval = state.basicData.DefaultCustomerSpeed / (1 + Config<BuffVaule>(2).Vaule + e.Vo.GuestReflash);
        Player.Run(20);
        Assert.InRange(customers, (int)(20 / interval) - 1, (int)(20 / interval) + 1);

        // After this click no customer may come within 10 seconds, which shows the element is no
        // longer on sale.
        Dispatch(InputEvent.OnClickTableElement, e);
        customers = 0;
        Player.Run(10);
        Assert.Equal(0, customers);

        Dispatch(InputEvent.DropElementToShelf, e, shelfSlot);
        var customer = new Customer();
        customer.TakeGoodsFromShelf(game.shelfes[0].pos);
        Assert.Equal(e.Vo.sanckEarning, customer.cost);
        Assert.Equal(new List<int> { 1 }, customer.goods);
        buffs.AddBuff(1);
        var gold = state.CurrentMoney.Value;
        Dispatch(GameEvent.OnCustomerOut, customer);
        // The gain is the cost times one plus the buff value, truncated to a whole BigInteger; for
        // example, a cost of 10 with a buff value of 0.5 adds 15.
        Assert.Equal(gold + new BigInteger(customer.cost * (1 + Config<BuffVaule>(1).Vaule)), state.CurrentMoney.Value);
    }
}
