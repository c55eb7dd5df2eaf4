/*
 * Window for the charm buff. Every frame it shows how long the SpeedMultiplied buff has left, both
 * as a bar and as a clock. It buys more time by dispatching InputEvent.BuyCharm. The flag is true
 * for the free ways, which are the Guide state and a finished rewarded video, and false for the
 * diamond way. The diamond price shown comes from basicData.CharmPrice.
 */
using Dorrimex.UI;
using UnityEngine;
using UnityEngine.UI;

public class CharmView : UIWindow
{
    public ADBtnStateComponent aDBtnState;
    public SliderGroup slider;
    public Text timeText;
    public Text dimondText;
    BuffModel buffModel;
    StateModel stateModel;

    float maxTime;
    protected override void Awake()
    {
        base.Awake();
        aDBtnState.eventName = "CharmView";
        aDBtnState.onClickBtn = (state) =>
        {
            switch(state)
            {
                case ADBtnStateComponent.BtnState.Guide:
                    Dispatch(InputEvent.BuyCharm, true);
                    break;
                case ADBtnStateComponent.BtnState.Ready:
                    OnClickFreeBuy();
                    break;
                case ADBtnStateComponent.BtnState.NoAD:
                    break;
            }
            // The status is refreshed after every click, NoAD included, so the button shows
            // whether another video is available.
            aDBtnState.RefreshStatus();
        };
        buffModel = GetModel<BuffModel>();
        stateModel = GetModel<StateModel>();

        // maxTime is read once from the BuffVaule config entry for argument 2. It is used as the
        // full length of the bar.
        maxTime = GetConfig<GameConfig.BuffVaule>(2).BuffMaxTime;
        dimondText.text = stateModel.basicData.CharmPrice.ToString();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if (aDBtnState.RefreshStatus() == ADBtnStateComponent.BtnState.Ready)
            Dorrimex.Analysis.AnalysisManager.Instance.Event("RewardVideo", "Type", "Charm", "State", "Ready");
    }

    void Update()
    {
        float time = buffModel.GetBuffTimeByType(BuffModel.BuffType.SpeedMultiplied);
        // Example: 90 seconds left with a maxTime of 300 gives a bar value of 0.3.
        slider.value = time / maxTime;
        // When the time is zero or less, 00:00 is shown instead of formatting the value.
        if (time <= 0)
            timeText.text = "00:00";
        else
            timeText.text = Dorrimex.Util.TimeUtil.ToTimeString(time);
    }

    public void OnClickDimondBuy()
    {
        // This view does not check the diamond balance itself. It only dispatches the request with
        // false.
        Dispatch(InputEvent.BuyCharm, false);
    }
    public void OnClickFreeBuy()
    {
        Dorrimex.Analysis.AnalysisManager.Instance.Event("RewardVideo", "Type", "Charm", "State", "Show");
        // Only a finished video dispatches the purchase. A false result just logs Fail.
        Dorrimex.AD.ADManager.Instance.ShowRewardedVideo((v) =>
        {
            if (v)
            {
                Dispatch(InputEvent.BuyCharm, true);
                Dorrimex.Analysis.AnalysisManager.Instance.Event("RewardVideo", "Type", "Charm", "State", "Success");
            }
            else
            {
                Dorrimex.Analysis.AnalysisManager.Instance.Event("RewardVideo", "Type", "Charm", "State", "Fail");
            }
        });
    }
}
