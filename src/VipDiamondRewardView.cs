/*
 * Shows itself only while the VIP diamond reward count is above zero, checked on Awake and
 * whenever that value changes. A click dispatches GetVipDailyReward.
 */
using UnityEngine;

public class VipDiamondRewardView : View
{
    protected override void Awake()
    {
        base.Awake();
        var rewardModel = this.GetModel<RewardModel>();
        rewardModel.VipDiamondReward.OnValueChange += VipDiamondReward_OnValueChange;
        UpdateState();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Unsubscribing here stops the model's event from holding and calling back into a
        // destroyed view.
        this.GetModel<RewardModel>().VipDiamondReward.OnValueChange -= VipDiamondReward_OnValueChange;
    }

    private void VipDiamondReward_OnValueChange(int arg1, int arg2)
    {
        UpdateState();
    }

    void UpdateState()
    {
        var rewardModel = this.GetModel<RewardModel>();

        // Example: a count of 1 shows the view, and 0 hides it.
        if (rewardModel.VipDiamondReward > 0)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void OnClick()
    {
        Dispatch(InputEvent.GetVipDailyReward);
    }
}
