/*
 * A special-event window that grants a Box reward with value 4. The reward comes either from a
 * finished rewarded video or from paying 3 diamonds, and each step is logged to analytics. Every
 * close, whether a reward was given or not, sets SpecialEventController back to state 0.
 */
using Dorrimex.UI;
using UnityEngine;

public class BoxEventView : UIWindow
{
    protected override void OnEnable()
    {
        base.OnEnable();
        // Ready is logged on every enable, without checking whether a video is actually available.
        Dorrimex.Analysis.AnalysisManager.Instance.Event("RewardVideo", "Type", "BoxEvent", "State", "Ready");
    }

    public void FreeBuy()
    {
        Dorrimex.Analysis.AnalysisManager.Instance.Event("RewardVideo", "Type", "BoxEvent", "State", "Show");
        Dorrimex.AD.ADManager.Instance.ShowRewardedVideo((v) =>
        {
            // A false result only logs Fail, and the window stays open.
            if (v)
            {
                GetReward();
                Dorrimex.Analysis.AnalysisManager.Instance.Event("RewardVideo", "Type", "BoxEvent", "State", "Success");
            }
            else
            {
                Dorrimex.Analysis.AnalysisManager.Instance.Event("RewardVideo", "Type", "BoxEvent", "State", "Fail");
            }
        });
    }

    public void DiamondBuy()
    {
        if (GetModel<StateModel>().MinusDiamond(3))
        {
            Dorrimex.Analysis.AnalysisManager.Instance.Event("DiamondUsed", "Type", "BoxEvent", "Count", 3);
            GetReward();
        }
    }

    private void GetReward()
    {
        // Close runs first, so the special-event state is reset before the reward is added.
        Close();

        var model = GetModel<RewardModel>();
        var data = new RewardData() {type = RewardType.Box, value = 4};
        model.AddReward(data);
        Dorrimex.Analysis.AnalysisManager.Instance.Event("RandomOutPut", "Type", "*4 snack");
    }

    public override void Close()
    {
        base.Close();
        SpecialEventController.Instance.ChangeState(0);
    }
}
