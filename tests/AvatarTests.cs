using System.Linq;
using Xunit;

public class AvatarTests : GameTest
{
    // Job 20: a bought skin is queued, owned once confirmed and worn; an unowned skin cannot be worn
    // nor an owned one queued again; a skin task pays once, and only when enough skins are owned.
    [Fact]
    public void SkinBoughtWornAndTaskRewardedOnce()
    {
        StartGame();
        var avatars = Model<AvatarModel>();
        var rewards = Model<RewardModel>();
        var state = Model<StateModel>();
        var task = Config<GameConfig.AvatarTaskInfo>(1);
        Assert.Equal((int)AvatarType.Shelf, task.Type);

        avatars.GetReward(task.id);
        Assert.Empty(rewards.rewards);
        avatars.SetAvatar(AvatarType.Shelf, 2);
        Assert.Equal(1, avatars.GetCurrentAvatarID(AvatarType.Shelf));

        // DIY_ShopItemView queues the skin once it has charged its price.
        avatars.AddAvatarReward(AvatarType.Shelf, 2);
        var reward = rewards.rewards.Single();
        Assert.Equal(RewardType.Avatar, reward.type);
        Dispatch(InputEvent.ConfirmReward, reward);
        Assert.True(avatars.HasAvatar(AvatarType.Shelf, 2));
        avatars.AddAvatarReward(AvatarType.Shelf, 2);
        Assert.Empty(rewards.rewards);
        avatars.SetAvatar(AvatarType.Shelf, 2);
        Assert.Equal(2, avatars.GetCurrentAvatarID(AvatarType.Shelf));

        var diamonds = state.Diamond.Value;
        avatars.GetReward(task.id);
        avatars.GetReward(task.id);
        Dispatch(InputEvent.ConfirmReward, rewards.rewards.Single());
        Assert.Equal(diamonds + task.Num, state.Diamond.Value);
        Assert.True(avatars.IsTaskFinished(task.id));
        avatars.GetReward(2);
        Assert.Empty(rewards.rewards);
    }
}
