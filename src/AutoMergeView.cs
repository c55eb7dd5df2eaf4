/*
 * Offers the AutoMerge buff, which is granted as AddBuff(3). There are three ways to get it: the
 * ad button's Guide state, a rewarded video the player finishes, or paying 5 diamonds. Each
 * successful way closes the window. Rewarded-video progress is logged as analytics events tagged
 * AutoMerge, with the states Ready, Show, Success and Fail.
 */
using Dorrimex.UI;
using UnityEngine;

public class AutoMergeView : UIWindow
{
    public ADBtnStateComponent aDBtnState;

    protected override void Awake()
    {
        base.Awake();
        // The button is set up in Awake so that its name and click handler exist before OnEnable
        // asks it to refresh its status.
        aDBtnState.eventName = "AutoMerge";
        aDBtnState.onClickBtn = (state) => {
            switch (state)
            {
                case ADBtnStateComponent.BtnState.Guide:
                    OnClickGuideBtn();
                    break;
                case ADBtnStateComponent.BtnState.Ready:
                    OnClickFreeBtn();
                    break;
                // In NoAD, or in any state not listed, a click does nothing, so no buff is given
                // when no video is offered.
                case ADBtnStateComponent.BtnState.NoAD:
                    break;
                default:
                    break;
            }
        };
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        
        // Ready is logged each time the window is enabled, but only when the refreshed status
        // really is Ready.
        if(aDBtnState.RefreshStatus() == ADBtnStateComponent.BtnState.Ready)
            Dorrimex.Analysis.AnalysisManager.Instance.Event("RewardVideo", "Type", "AutoMerge", "State", "Ready");
    }

    public void OnClickGuideBtn()
    {
        GetModel<BuffModel>().AddBuff(3);
        Close();
    }
    
    public void OnClickFreeBtn()
    {
        Dorrimex.Analysis.AnalysisManager.Instance.Event("RewardVideo", "Type", "AutoMerge", "State", "Show");
        // The callback gets whether the video finished. Only true grants the buff, logs Success
        // and closes the window. False logs Fail and leaves the window open.
        Dorrimex.AD.ADManager.Instance.ShowRewardedVideo((v) => {
            if (v)
            {
                GetModel<BuffModel>().AddBuff(3);
                Dorrimex.Analysis.AnalysisManager.Instance.Event("RewardVideo", "Type", "AutoMerge", "State", "Success");
                Close();
            }
            else
            {
                Dorrimex.Analysis.AnalysisManager.Instance.Event("RewardVideo", "Type", "AutoMerge", "State", "Fail");
            }
        });
    }

    public void OnClickDiamondBtn()
    {
        // Only a true result from MinusDiamond(5) grants the buff and closes the window. Otherwise
        // nothing changes and the window stays open.
        if (GetModel<StateModel>().MinusDiamond(5))
        {
            GetModel<BuffModel>().AddBuff(3);
            Close();
            Dorrimex.Analysis.AnalysisManager.Instance.Event("DiamondUsed", "Type", "AutoMerge", "Count", 3);
        }
    }
}
