/*
 * Offline-earnings window. It is shown when OnOffLineReward fires with a positive reward and no
 * guide running, and it displays the amount. It offers three claims, each dispatched as
 * ConfirmOfflineReward with its own type: closing (Normal), rewarded video (FreeVideo) and
 * diamonds (Diamond). The window itself closes only through base.Close when OnGetOffLineReward
 * arrives.
 */
using UnityEngine.UI;
using Dorrimex.AD;
using Dorrimex.Analysis;

/// <summary>
/// 离线挂机收益界面
/// </summary>
public class OffLineRewardView : UIWindow
{
    public Text reward;
    public ADBtnStateComponent aDBtnState;

    protected override void Awake()
    {
        base.Awake();
        aDBtnState.eventName = "OffLineRewardView";
        // Only the Ready state plays the video; Guide and NoAD clicks do nothing.
        aDBtnState.onClickBtn = (ADBtnStateComponent.BtnState state) =>
        {
            switch (state)
            {
                case ADBtnStateComponent.BtnState.Guide:
                    break;
                case ADBtnStateComponent.BtnState.Ready:
                    OnClickFreeBuy();
                    break;
                case ADBtnStateComponent.BtnState.NoAD:
                    /// 不显示扣费按钮
                    break;
            }
        };
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if (aDBtnState.RefreshStatus() == ADBtnStateComponent.BtnState.Ready)
        {
            AnalysisManager.Instance.Event("RewardVideo", "Type", "Offline", "State", "Ready");
        }
        var state = GetModel<StateModel>();
        // The reward is shown with a "+  " prefix and formatted through NumberToString.
        reward.text = "+  " + state.OffLineReward.Value.NumberToString();
    }

    /// <summary>
    /// Overriding Close turns the close button into a Normal claim; the window stays open until
    /// OnGetOffLineReward.
    /// </summary>
    public override void Close()
    {
        Dispatch(InputEvent.ConfirmOfflineReward, OffLineRewardType.Normal);
    }

    /// <summary>
    /// 更新离线奖励
    /// </summary>
    [ListenEvent(GameStateEvent.OnOffLineReward)]
    void OnOffLineReward()
    {
        // The window is not shown while the guide runs or when there is nothing to collect.
        if (GetModel<StateModel>().OffLineReward.Value > 0 && !GuideView.IsGuiding)
        {
            Show();
        }
    }

    public void OnClickFreeBuy()
    {
        AnalysisManager.Instance.Event("RewardVideo", "Type", "Offline", "State", "Show");
        // Only a successful video dispatches the FreeVideo claim; on failure the window stays open
        // so another option can be chosen.
        ADManager.Instance.ShowRewardedVideo((v) =>
        {
            if (v)
            {
                Dispatch(InputEvent.ConfirmOfflineReward, OffLineRewardType.FreeVideo);
                AnalysisManager.Instance.Event("RewardVideo", "Type", "Offline", "State", "Success");
            }
            else
            {
                AnalysisManager.Instance.Event("RewardVideo", "Type", "Offline", "State", "Fail");
            }
        });
    }

    public void OnClickDiamondBuy()
    {
        Dispatch(InputEvent.ConfirmOfflineReward, OffLineRewardType.Diamond);
    }

    [ListenEvent(RewardEvent.OnGetOffLineReward)]
    void OnGetOffLineReward()
    {
        base.Close();
    }
}
