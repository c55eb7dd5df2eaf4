using GameConfig;
using Xunit;

public class LevelTests : GameTest
{
    // Two opened elements of one level merged on the table, as a drag does.
    void Merge(int level)
    {
        var game = Model<GameModel>();
        var a = new Element() { Level = level, state = Element.State.Idle };
        var b = new Element() { Level = level, state = Element.State.Idle };
        game.AddElementOnTable(a, game.FindEmptyTableSlot());
        game.AddElementOnTable(b, game.FindEmptyTableSlot());
        Dispatch(InputEvent.DropElementToTableSlot, a, game.FindTableSlotByElement(b));
        game.RemoveElementOnTable(b);
    }

    // Job 11: merge exp raises the level at LevelValue.exp; the level's rewards are queued, then granted once by ConfirmReward.
    [Fact]
    public void Job11_LevelUpAndRewards()
    {
        StartGame();
        var state = Model<StateModel>();
        var game = Model<GameModel>();
        var rewards = Model<RewardModel>();
        Merge(1);
        Assert.Equal(1, state.Level.Value);
        Assert.Equal(Config<ElemtValue>(1).ExpGet, state.Exp.Value);
        Merge(3);
        Assert.Equal(2, state.Level.Value);
        Assert.Equal(Config<ElemtValue>(1).ExpGet + Config<ElemtValue>(3).ExpGet - Config<LevelValue>(1).exp, state.Exp.Value);

        var level2 = Config<LevelValue>(2);
        Assert.Equal(2, rewards.rewards.Count);
        var gold = state.CurrentMoney.Value;
        var shelfSlots = game.shelfes.Count;
        foreach (var reward in rewards.rewards.ToArray())
        {
            Dispatch(InputEvent.ConfirmReward, reward);
            Dispatch(InputEvent.ConfirmReward, reward);
        }
        Assert.Empty(rewards.rewards);
        Assert.Equal(gold + (int)level2.GoldRewards, state.CurrentMoney.Value);
        Assert.Equal(shelfSlots + level2.ShelfField, game.shelfes.Count);

        // Level 3 brings diamonds to claim and a table slot.
        state.Exp.Value = level2.exp - 1;
        Merge(1);
        Assert.Equal(3, state.Level.Value);
        Assert.Equal(new[] { 3 }, rewards.levelDiamonds);
        var slots = game.tableSlots.Count;
        while (rewards.GetReward() != null)
        {
            Dispatch(InputEvent.ConfirmReward);
        }
        Assert.Equal(slots + Config<LevelValue>(3).SyntheticField, game.tableSlots.Count);
    }

    // Job 11 rules: past the top level LevelValue is null; reaching it pins exp to its requirement and exp stops there.
    [Fact]
    public void Job11_TopLevel()
    {
        StartGame();
        var state = Model<StateModel>();
        int max = state.MaxLevel;
        Assert.NotNull(Config<LevelValue>(max));
        Assert.Null(Config<LevelValue>(max + 1));

        state.Level.Value = max - 1;
        state.Exp.Value = Config<LevelValue>(max - 1).exp - 1;
        Merge(1);
        Assert.Equal(max, state.Level.Value);
        Assert.Equal(Config<LevelValue>(max).exp, state.Exp.Value);
        Merge(2);
        Assert.Equal(max, state.Level.Value);
        Assert.Equal(Config<LevelValue>(max).exp, state.Exp.Value);
    }
}
