using System.Collections.Generic;
using System.Numerics;
using GameConfig;
using UnityEngine;
using Xunit;

public class TableTests : GameTest
{
    // An opened element on a table slot, placed as a granted reward is.
    Element Put(int level, int pos)
    {
        var element = new Element() { Level = level, state = Element.State.Idle };
        Model<GameModel>().AddElementOnTable(element, Model<GameModel>().tableSlots[pos]);
        return element;
    }

    int TopLevel
    {
        get { return ConfigManager.Instance.GetConfig<ElemtValueCfg>().configs.Count; }
    }

    // Job 6: equal levels merge to level + 1 with exp and the new top level's SanckReward; an empty slot moves; another level swaps.
    [Fact]
    public void Job6_MergeMoveSwap()
    {
        StartGame();
        Listen(GameEvent.OnElementMaxLevelUpdate);
        var state = Model<StateModel>();
        var slots = Model<GameModel>().tableSlots;
        var a = Put(1, 0);
        var b = Put(1, 1);
        var c = Put(3, 2);
        var gold = state.CurrentMoney.Value;

        Dispatch(InputEvent.DropElementToTableSlot, a, slots[1]);
        Assert.Null(slots[0].element);
        Assert.Same(b, slots[1].element);
        Assert.Equal(2, b.Level);
        Assert.Equal(Config<ElemtValue>(1).ExpGet, state.Exp.Value);
        Assert.Equal(gold + new BigInteger(Config<ElemtValue>(2).SanckReward), state.CurrentMoney.Value);
        Assert.Equal(2, Model<GameModel>().MaxElementLevel);
        Assert.Equal(new object[] { 2 }, events);

        Dispatch(InputEvent.DropElementToTableSlot, b, slots[3]);
        Assert.Null(slots[1].element);
        Assert.Same(b, slots[3].element);

        Dispatch(InputEvent.DropElementToTableSlot, b, slots[2]);
        Assert.Same(b, slots[2].element);
        Assert.Same(c, slots[3].element);
    }

    // Job 6 rules: a merge into the top level counts in maxLvElementCount; two top-level elements do not merge.
    [Fact]
    public void Job6_TopLevelDoesNotMerge()
    {
        StartGame();
        Listen(GameEvent.ErrorMessage);
        var game = Model<GameModel>();
        var a = Put(TopLevel - 1, 0);
        var b = Put(TopLevel - 1, 1);
        Dispatch(InputEvent.DropElementToTableSlot, a, game.tableSlots[1]);
        Assert.Equal(TopLevel, b.Level);
        Assert.Equal(1, game.maxLvElementCount.Value);

        var c = Put(TopLevel, 0);
        Dispatch(InputEvent.DropElementToTableSlot, c, game.tableSlots[1]);
        Assert.Same(c, game.tableSlots[0].element);
        Assert.Same(b, game.tableSlots[1].element);
        Assert.Equal(TopLevel, c.Level);
        Assert.Equal(new object[] { ErrorMessageType.ElementMaxLevelLimit }, events);
    }

    // Job 7: an idle element goes on an open shelf slot as Selling and a tap takes it off; boxed or locked: refused; a tap opens a box.
    [Fact]
    public void Job7_ShelfAndBox()
    {
        StartGame();
        var game = Model<GameModel>();
        var e = Put(1, 0);
        var shelfSlot = game.FindEmptyShelfSlot();
        Dispatch(InputEvent.DropElementToShelf, e, shelfSlot);
        Assert.Same(e, shelfSlot.element);
        Assert.Equal(Element.State.Selling, e.state);
        Assert.Equal(new[] { e }, game.GetSellingElements());

        Dispatch(InputEvent.OnClickTableElement, e);
        Assert.Equal(Element.State.Idle, e.state);
        Assert.Null(shelfSlot.element);

        game.AddShelfSlot();
        var locked = game.shelfes[game.shelfes.Count - 1].shelfSlots[1];
        Assert.True(locked.isLock);
        Dispatch(InputEvent.DropElementToShelf, e, locked);
        Assert.Null(locked.element);

        var box = new Element() { Level = 1, state = Element.State.Boxing };
        game.AddElementOnTable(box, game.tableSlots[1]);
        Dispatch(InputEvent.DropElementToShelf, box, shelfSlot);
        Assert.Null(shelfSlot.element);
        Dispatch(InputEvent.OnClickTableElement, box);
        Assert.Equal(Element.State.Idle, box.state);
        Assert.Empty(game.GetSellingElements());
    }

    // Job 9: selling an element pays SaleElemt x its gold price, empties its slot and takes it off the shelf.
    [Fact]
    public void Job9_SellElement()
    {
        StartGame();
        var state = Model<StateModel>();
        var game = Model<GameModel>();
        var e = Put(2, 0);
        var shelfSlot = game.FindEmptyShelfSlot();
        Dispatch(InputEvent.DropElementToShelf, e, shelfSlot);
        var gold = state.CurrentMoney.Value;

        Dispatch(InputEvent.DeleteElement, e);
        Assert.Null(game.tableSlots[0].element);
        Assert.Empty(game.tableElements);
        Assert.Null(shelfSlot.element);
        Assert.Equal(gold + new BigInteger(state.basicData.SaleElemt * Config<ElemtValue>(2).sanckGold), state.CurrentMoney.Value);
    }

    // Job 10: a box comes every GetBoxSpacng seconds while a slot is free and opens after BoxOpenTime, on the main window only.
    [Fact]
    public void Job10_FreeBoxOverTime()
    {
        StartGame();
        var basic = Model<StateModel>().basicData;
        var game = Model<GameModel>();
        Player.Run(basic.GetBoxSpacng - 1);
        Assert.Empty(game.tableElements);
        Player.Run(1.5f);
        var box = Assert.Single(game.tableElements).Value;
        Assert.Equal(Config<BoxValue>(1).PaperBoxReward, box.Level);
        Assert.Equal(Element.State.Boxing, box.state);

        UIManager.CurrentWindowType = WindowType.Store;
        Player.Run(basic.BoxOpenTime + 1);
        Assert.Equal(Element.State.Boxing, box.state);
        UIManager.CurrentWindowType = WindowType.Main;
        Player.Run(basic.BoxOpenTime + 0.5f);
        Assert.Equal(Element.State.Idle, box.state);

        // A full table gets no box until a slot frees.
        for (int i = 1; i < game.tableSlots.Count; i++)
        {
            Put(1, i);
        }
        Player.Run(basic.GetBoxSpacng + 1);
        Assert.Equal(game.tableSlots.Count, game.tableElements.Count);
        game.RemoveElementOnTable(box);
        Player.Frame(Player.FrameTime);
        Assert.Equal(Element.State.Boxing, game.tableSlots[0].element.state);
    }

    // Job 18: each press merges the lowest equal pair in slot order; no pair (top level included): NoElementToMerge; the auto-merge buff.
    [Fact]
    public void Job18_AutoMerge()
    {
        StartGame();
        Listen(GameEvent.ErrorMessage);
        var game = Model<GameModel>();
        var a = Put(2, 0);
        var b = Put(1, 1);
        Put(1, 2);
        Dispatch(InputEvent.AutoMerge);
        Assert.Equal(2, b.Level);
        Assert.Null(game.tableSlots[2].element);
        Dispatch(InputEvent.AutoMerge);
        Assert.Equal(3, a.Level);
        Assert.Single(game.tableElements);

        Put(TopLevel, 1);
        Put(TopLevel, 2);
        Dispatch(InputEvent.AutoMerge);
        Assert.Equal(new object[] { ErrorMessageType.NoElementToMerge }, events);

        var buffs = Model<BuffModel>();
        var vo = Config<BuffVaule>(3);
        buffs.AddBuff(3);
        Assert.True(buffs.HasBuff(BuffModel.BuffType.AutoMerge));
        Assert.Equal(vo.BuffTime, buffs.GetBuffTimeByType(BuffModel.BuffType.AutoMerge));
        for (int i = 0; i < 10; i++)
        {
            buffs.AddBuff(3);
        }
        Assert.Equal(vo.BuffMaxTime, buffs.GetBuffTimeByType(BuffModel.BuffType.AutoMerge));
    }
}
