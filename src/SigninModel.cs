/*
 * Runs a seven-step sign-in streak. Signin marks the step as taken, advances the count, and grants
 * that step's configured reward through RewardModel, with a second reward on step seven. It then
 * logs an analytics event, and NeedSignin reports whether a sign-in is still open.
 */
using System;
using System.Runtime.Serialization;
using Dorrimex.Analysis;
using UnityEngine;

[Serializable]
public class SigninModel : Model
{
    [Serialize("SignidedCount", false)]
    public readonly TriggerValue<int> SignedCount;

    [Serialize("IsSignined", false)]
    public bool IsSigned;

    public SigninModel()
    {
        SignedCount = new TriggerValue<int>(0);
    }

    public SigninModel(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    public bool NeedSignin => !IsSigned && SignedCount.Value<7;

    public void Signin()
    {
        // A repeat call while IsSigned is set, or after seven sign-ins, does nothing, so the count
        // never passes 7.
        if (IsSigned || SignedCount.Value >= 7)
            return;
        IsSigned = true;
        SignedCount.Value++;
        // The config is read after the increment, so the first sign-in reads entry 1.
        var config = GetConfig<GameConfig.Signin>(SignedCount.Value);
        AddReward((SigninRewardType)config.type, config.value);
        if (SignedCount.Value == 7)
        {
            // Step seven grants the extra type2/value2 reward on top of the first.
            AddReward((SigninRewardType)config.type2, config.value2);
        }
        AnalysisManager.Instance.Event("Login", new object[] { "Days", SignedCount });
    }

    private void AddReward(SigninRewardType type, int value)
    {
        var rewardModel = GetModel<RewardModel>();
        switch (type)
        {
            case SigninRewardType.Boots:
                rewardModel.AddBoostsReward(value);
                break;
            case SigninRewardType.Diamond:
                rewardModel.AddReward(new RewardData() { type = RewardType.Dimond, value = value });
                break;
            case SigninRewardType.Box:
                rewardModel.AddReward(new RewardData() { type = RewardType.Box, value = value });
                break;
            // Any other reward type grants nothing.
            default:
                break;
        }
    }
}
