/*
 * Runs the spinning-wheel lottery with three entry points: the rewarded-video button, the
 * first-free button and the diamond button. Each one goes through DrawLottery(bool), which checks
 * eligibility and may first play an ad. StartDraw then picks a weighted prize and tweens the
 * wheel. Only when the tween completes does DrawLottery(result, isFree) charge the cost
 * (first-free flag, video draw count or diamonds) and grant the reward. That grant dispatches
 * RewardEvent.OnGetLottery, which this view also listens to so it can refresh its counters. isAnim
 * blocks new draws while the wheel turns.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Dorrimex;
using Dorrimex.AD;
using Dorrimex.Analysis;

/// <summary>
/// 转盘抽奖界面
/// </summary>
public class LotteryView : View
{
    /// <summary>
    /// 指示方向
    /// </summary>
    public GameObject lightEffect;
    public GameObject mask;
    /// <summary>
    /// 扣钑抽奖按钮
    /// </summary>
    public Button drawBtn;
    public Button firstFreeBtn;
    /// <summary>
    /// 剩余抽奖次数
    /// </summary>
    public Text timesText;

    /// <summary>
    /// 钻石数量
    /// </summary>
    public Text diamondText;
    /// <summary>
    /// 转盘会转多少圈
    /// </summary>
    public int turns = 6;
    /// <summary>
    /// 转盘旋转持续时间
    /// </summary>
    public float duration = 5f;
    /// <summary>
    /// 转盘动画曲线
    /// </summary>
    public Ease ease = Ease.OutSine;
    /// <summary>
    /// 转盘
    /// </summary>
    public Transform spin;
    /// <summary>
    /// 转盘对应奖励表
    /// </summary>
    public int[] idMap;

    /// <summary>
    /// Drives the rewarded-video button; its readiness check and click handling are assigned in
    /// Awake.
    /// </summary>
    public ADBtnStateComponent aDBtnState;

    StateModel stateModel;
    BuffModel buffModel;
    GameModel gameModel;
    RewardModel rewardModel;
    /// <summary>
    /// 抽奖动画运行中
    /// </summary>
    public bool isAnim { get; private set; }
    protected override void Awake()
    {
        base.Awake();
        stateModel = GetModel<StateModel>();
        buffModel = GetModel<BuffModel>();
        gameModel = GetModel<GameModel>();
        rewardModel = GetModel<RewardModel>();
        aDBtnState.eventName = "LotteryView";
        // While the first free draw is unused, the video button counts as ready even if no ad is
        // loaded, because that draw needs no ad.
        aDBtnState.IsVideoReady = () =>
        {
            if (rewardModel.FirstFreeLottery)
            {
                return true;
            }
            return ADManager.Instance.IsRewardedVideoReady();
        };
        // Only the Ready state starts a draw; Guide and NoAD clicks do nothing here.
        aDBtnState.onClickBtn = (ADBtnStateComponent.BtnState state) =>
        {
            switch (state)
            {
                case ADBtnStateComponent.BtnState.Guide:
                    break;
                case ADBtnStateComponent.BtnState.Ready:
                    DrawLottery(true);
                    break;
                case ADBtnStateComponent.BtnState.NoAD:
                    /// 不显示扣费按钮
                    break;
            }
        };
        // This is the diamond-paid draw; the first-free button and the video button both pass true
        // and are told apart later by FirstFreeLottery.
        drawBtn.onClick.AddListener(() =>
        {
            DrawLottery(false);
        });
        firstFreeBtn.onClick.AddListener(() =>
        {
            DrawLottery(true);
        });
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        UpdateView();

        // RefreshStatus both updates the button and returns its state, so the Ready analytics
        // event is sent at most once per enable.
        if (aDBtnState.RefreshStatus() == ADBtnStateComponent.BtnState.Ready)
        {
            AnalysisManager.Instance.Event("RewardVideo", "Type", "Lottery", "State", "Ready");
        }
    }

    private void UpdateView()
    {
        firstFreeBtn.gameObject.SetActive(rewardModel.FirstFreeLottery);
        // Shows remaining video draws against SkipLimit; for example, 3 remaining with SkipLimit 5
        // reads "(3/5)".
        timesText.text = string.Format("({0}/{1})", rewardModel.LotteryTimes, stateModel.basicData.SkipLimit);
        diamondText.text = stateModel.basicData.SkipPrice.ToString();
    }
    /// <summary>
    /// 得到抽奖结果
    /// </summary>
    /// <param name="reward"></param>
    [ListenEvent(RewardEvent.OnGetLottery)]
    private void OnDrawLottery(RewardData reward)
    {
        // Runs after every lottery grant, including the ones this view dispatches itself, so the
        // first-free button and counters stay current.
        UpdateView();
    }

    /// <summary>
    /// isFree 是否免费抽奖
    /// </summary>
    /// <param name="isFree"></param>
    private void DrawLottery(bool isFree)
    {
        // Clicks during the spin are ignored so a second draw cannot start on top of the running
        // tween.
        if (isAnim)
        {
            return;
        }
        if (isFree)
        {
            if (rewardModel.FirstFreeLottery)
            {
                /// 首次抽奖免费
                StartDraw(true);
            }
            else
            {
                // The draw count is checked before the ad is shown, and checked again when the
                // draw is charged after the spin.
                if (rewardModel.LotteryTimes <= 0)
                {
                    Dispatch(GameEvent.ErrorMessage, ErrorMessageType.NoEnoughDrawTimes);
                    return;
                }
                AnalysisManager.Instance.Event("RewardVideo", "Type", "Lottery", "State", "Show");
                // The wheel spins only from this callback when the video reports success; a failed
                // or skipped video only logs an event.
                ADManager.Instance.ShowRewardedVideo((v) =>
                {
                    if (v)
                    {
                        StartDraw(true);
                        AnalysisManager.Instance.Event("RewardVideo", "Type", "Lottery", "State", "Success");
                    }
                    else
                    {
                        AnalysisManager.Instance.Event("RewardVideo", "Type", "Lottery", "State", "Fail");
                    }
                });
                // The button is refreshed right after the ad is requested, not when the video
                // finishes.
                aDBtnState.RefreshStatus();
            }

        }
        else
        {
            /// 钻石抽奖
            if (stateModel.basicData.SkipPrice <= stateModel.Diamond)
            {

                // Diamonds are only compared here; they are deducted after the spin, in
                // DrawLottery(result, isFree).
                StartDraw(false);
            }
            else
            {
                Dispatch(GameEvent.ErrorMessage, ErrorMessageType.NoEnoughDiamond);
            }

        }

    }

    /// <summary>
    /// 开始抽奖
    /// </summary>
    private void StartDraw(bool isFree)
    {
        // Picks a prize with probability proportional to each entry's probability weight, then
        // animates the wheel toward that prize's angle.
        var cfg = GetConfig<GameConfig.LotteryCfg>();
        var list = cfg.configs;
        /// 计算概率总和
        var probabilityCount = list.Sum(a => a.probability);
        /// 随机概率
        var probability = UnityEngine.Random.Range(0, probabilityCount);
        GameConfig.Lottery result = null;
        /// 随机抽取奖励
        foreach (var v in list)
        {
            // Walks the cumulative weights. For example, with weights 10, 30 and 60 and a roll of
            // 45: 45 is not below 10, leaving 35; 35 is not below 30, leaving 5; 5 is below 60, so
            // the third entry wins.
            if (probability < v.probability)
            {
                result = v;
                break;
            }
            probability -= v.probability;
        }
        /// 转盘动画
        if (result != null)
        {
            // idMap is indexed by the 1-based prize id. For example, an idMap angle of 90 with
            // turns 6 gives 90 - 2160 = -2070, which is six full negative turns ending at 90
            // degrees.
            var angle = idMap[result.id - 1] - turns * 360;
            // isAnim stays true until the tween's completion callback clears it.
            isAnim = true;
            mask.SetActive(true);
            lightEffect.SetActive(true);
            AudioManager.PlayClip(AudioManager.Clip.抽奖);
            // RotateMode.FastBeyond360 keeps the extra turns, which RotateMode.Fast would drop for
            // the shortest path; the mask blocks input until OnComplete.
            spin.DOLocalRotate(new Vector3(0, 0, angle), duration, RotateMode.FastBeyond360).SetEase(ease).OnComplete(() =>
             {
                 isAnim = false;
                 lightEffect.SetActive(false);
                 // Charging and granting happen only here, after the animation has finished.
                 DrawLottery(result, isFree);
                 mask.SetActive(false);
             });
        }
    }

    /// <summary>
    /// Charges the draw according to how it was paid for, logs the outcome and grants the prize. It
    /// returns without any reward if the charge can no longer be made.
    /// </summary>
    public void DrawLottery(GameConfig.Lottery result, bool isFree)
    {
        /// 抽奖扣费次数统计
        if (isFree)
        {
            // Consuming the first free draw hides its button and refreshes the video button, since
            // IsVideoReady depends on FirstFreeLottery.
            if (rewardModel.FirstFreeLottery)
            {
                rewardModel.FirstFreeLottery = false;
                firstFreeBtn.gameObject.SetActive(false);
                aDBtnState.RefreshStatus();
                AnalysisManager.Instance.Event("SpinOutPut", "Type", result.des, "Way", "Free");
            }
            else
            {
                // If the draw count reached zero during the ad or the spin, nothing is granted.
                if (rewardModel.LotteryTimes <= 0)
                    return;
                rewardModel.LotteryTimes--;
                AnalysisManager.Instance.Event("SpinOutPut", "Type", result.des, "Way", "RewardVideo");
            }
        }
        else
        {
            // If MinusDiamond reports failure, nothing is granted even though the wheel has
            // already spun.
            if (!stateModel.MinusDiamond(stateModel.basicData.SkipPrice))
                return;
            AnalysisManager.Instance.Event("DiamondUsed", "Type", "Lottery", "Count", stateModel.basicData.SkipPrice);
            AnalysisManager.Instance.Event("SpinOutPut", "Type", result.des, "Way", "Diamond");
        }

        /// 暴击
        if (result.type == (int)RewardType.CriticalHit)
        {
            // A critical hit becomes gold worth result.value times 3600 times the offline earning
            // speed; for example, speed 50 and value 2 give 50 × 2 × 3600 = 360000 gold.
            var addValue = gameModel.GetOffLineEarningSpeed() * result.value * 3600d;
            var data = new RewardData { type = RewardType.Glod, value = addValue };
            rewardModel.AddReward(data);
            Dispatch(RewardEvent.OnGetLottery, data);
        }
        else
        {
            // Any other prize maps its numeric type directly onto RewardType and uses its value
            // unchanged.
            var data = new RewardData { type = (RewardType)result.type, value = result.value };
            rewardModel.AddReward(data);
            Dispatch(RewardEvent.OnGetLottery, data);
        }
    }
}
