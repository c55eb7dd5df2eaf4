/*
 * Turns player input, window changes and day changes into queued RewardData, and applies them
 * through ConfirmReward. Offline payouts, charm purchases and VIP diamonds go into RewardModel
 * first. They are applied when the main window shows or when confirmed directly. On pause it
 * schedules local notifications, and on resume and every Update it checks for a day change that
 * resets daily counters.
 */
using System;
using UnityEngine;
using Analysis = Dorrimex.Analysis;

public class RewardController : Controller
{
    private StateModel stateModel;
    private BuffModel buffModel;
    private GameModel gameModel;
    private RewardModel rewardModel;
    private StoreModel storeModel;
    /// <summary>
    /// Time of the previous Update, so a midnight crossing during play is noticed once.
    /// </summary>
    DateTime lastCheckTime;
    public RewardController() : base()
    {
    }

    public override void Init()
    {
        base.Init();
        stateModel = GetModel<StateModel>();
        buffModel = GetModel<BuffModel>();
        gameModel = GetModel<GameModel>();
        rewardModel = GetModel<RewardModel>();
        storeModel = GetModel<StoreModel>();
        lastCheckTime = TimeManager.Now;
        if (!rewardModel.isLoadData)
        {
            // A fresh save starts with the daily spin limit from config row 1.
            rewardModel.LotteryTimes = GetConfig<GameConfig.BasicDate>(1).SkipLimit;
        }
    }

    [ListenEvent(InputEvent.ConfirmOfflineReward)]
    public void OfflineReward(OffLineRewardType type)
    {
        // Each branch queues the payout and zeroes the pending amount; Normal pays 1×, FreeVideo
        // 2× and Diamond 3× for 5 diamonds.
        if (stateModel.OffLineReward > 0)
        {
            Debug.Log("On Confirm Offline Reward--->" + type);
            switch (type)
            {
                case OffLineRewardType.Normal:
                    Dispatch(RewardEvent.OnGetOffLineReward);
                    rewardModel.AddReward(new RewardData() { type = RewardType.Glod, value = stateModel.OffLineReward });
                    stateModel.OffLineReward.Value = 0;
                    break;
                case OffLineRewardType.Diamond:
                    // If the diamonds can't be paid, nothing is queued and the offline amount
                    // stays pending.
                    if (stateModel.MinusDiamond(5))
                    {
                        Analysis.AnalysisManager.Instance.Event("DiamondUsed", "Type", "OfflineReward", "Count", 5);
                        Dispatch(RewardEvent.OnGetOffLineReward);
                        rewardModel.AddReward(new RewardData() { type = RewardType.Glod, value = stateModel.OffLineReward * 3 });
                        stateModel.OffLineReward.Value = 0;
                    }
                    break;
                case OffLineRewardType.FreeVideo:
                    Dispatch(RewardEvent.OnGetOffLineReward);
                    rewardModel.AddReward(new RewardData() { type = RewardType.Glod, value = stateModel.OffLineReward * 2 });
                    stateModel.OffLineReward.Value = 0;
                    break;
            }
        }
    }

    [ListenEvent(InputEvent.BuyCharm)]
    public void BuyCharm(bool isFree)
    {
        var currentTime = buffModel.GetBuffTimeByType(BuffModel.BuffType.SpeedMultiplied);
        var max = GetConfig<GameConfig.BuffVaule>(2).BuffMaxTime;

        // No purchase once the speed-buff time already reaches the configured maximum from
        // BuffVaule row 2.
        if (max <= currentTime)
        {
            return;
        }
        // The paid path stops here if the diamonds can't be taken; the free path skips the charge.
        if (!isFree && !stateModel.MinusDiamond(stateModel.basicData.CharmPrice))
        {
            return;
        }

        if (!isFree)
        {
            Analysis.AnalysisManager.Instance.Event("DiamondUsed", "Type", "Charm", "Count", stateModel.basicData.CharmPrice);
        }

        var reward = new RewardData()
        {
            type = RewardType.SpeedBuff,
            value = 2
        };
        // Queued and then confirmed at once, so RemoveReward in ConfirmReward finds it and applies
        // AddBuff(2).
        rewardModel.AddReward(reward);
        ConfirmReward(reward);
    }

    [ListenEvent(UIEvent.OnCurrentUIChange)]
    void OnShowView(UIWindow window)
    {
        if (window.Type == WindowType.Main)
        {
            // ToArray gives a copy, because ConfirmReward removes each item from rewards and
            // changing a List while looping over it throws.
            foreach (var reward in rewardModel.rewards.ToArray())
            {
                ConfirmReward(reward);
            }
        }
    }

    [ListenEvent(InputEvent.ConfirmReward)]
    public void ConfirmReward(RewardData reward)
    {
        // A null argument means "take the oldest pending reward".
        if (reward == null)
        {
            reward = rewardModel.GetReward();
        }
        if (reward == null)
        {
            return;
        }
        // A reward must still be in the queue to be applied, so confirming the same one twice
        // applies it only once.
        if (!rewardModel.RemoveReward(reward))
        {
            return;
        }

        switch (reward.type)
        {
            case RewardType.Element:
                // Level is set before state in this initializer, so Boxing starts with BoxOpenTime
                // as its Timer; the double value is cut down to an int.
                var element = new Element()
                {
                    Level = (int)reward.value,
                    sourceType = Element.SourceType.Reward,
                    state = Element.State.Boxing
                };
                gameModel.AddElementToQueue(element);
                break;
            case RewardType.EarningBuff:
                buffModel.AddBuff(1);
                break;
            case RewardType.SpeedBuff:
                buffModel.AddBuff(2);
                break;
            case RewardType.Dimond:
                stateModel.Diamond.Value += (long)reward.value;
                break;
            case RewardType.Glod:
                stateModel.AddMoney(reward.value);
                break;
            case RewardType.Box:
                // Every element from a box gets one level, read from BoxValue config keyed by the
                // highest element level reached.
                var boxValue = GetConfig<GameConfig.BoxValue>(gameModel.MaxElementLevel).GoldBoxReward;
                // value is a double, so a fractional count rounds up: value 2.5 runs for i = 0, 1,
                // 2.
                for (int i = 0; i < reward.value; i++)
                {
                    gameModel.AddElementToQueue(new Element()
                    {
                        Level = boxValue,
                        sourceType = Element.SourceType.Reward,
                        state = Element.State.Boxing
                    });

                    Analysis.AnalysisManager.Instance.Event("SnackOutput", "Type", "SnackGift",
                    "Level", boxValue, "DiamondUsed", 0);
                }
                break;
            case RewardType.TableSlot:
                for (int i = 0; i < reward.value; i++)
                {
                    gameModel.AddTableSlot();
                }
                break;
            case RewardType.ShelfSlot:
                for (int i = 0; i < reward.value; i++)
                {
                    gameModel.AddShelfSlot();
                }
                break;
            case RewardType.Avatar:
                GetModel<AvatarModel>().AddAvatar((int)reward.value);
                break;

            default:
                // Unhandled types have already been taken off the queue, but they are not
                // dispatched as handled.
                return;
        }

        Dispatch(RewardEvent.OnHandleReward, reward);
    }

    [ListenEvent(ApplicationEvent.OnApplicationPause)]
    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            // Earlier notifications are cleared first, so each pause leaves one fresh set instead
            // of piling up.
            LocalNotify.Instance.ClearAllNotifications();
            LocalNotify.Instance.CancelAllNotifications();
            // Earning notices are set for the next 12:00, 17:00 and 20:00.
            RegisterOffLineRewardNotification(12);
            RegisterOffLineRewardNotification(17);
            RegisterOffLineRewardNotification(20);

            // After 22:00, GetNextDateAtHour gives tomorrow's 22:00.
            if (GetModel<SigninModel>().NeedSignin || TimeManager.Now.TimeOfDay.TotalHours > 22)
            {
                TimeSpan time = GetNextDateAtHour(22) - TimeManager.Now;
                LocalNotify.Instance.RegisterScheduleNotification((int)time.TotalSeconds,
                    "Daily rewards are ready! Please come back soon!", "Hi, shopkeeper!","Ting Ting!!!");
            }

            if (rewardModel.LotteryTimes > 0 || TimeManager.Now.TimeOfDay.TotalHours>15)
            {
                var content = string.Format("Hi Boss! You've got {0} free spins, a lot of gifts are awaiting you!" +
                    ",Please come back soon!", rewardModel.LotteryTimes);
                TimeSpan time = GetNextDateAtHour(15) - TimeManager.Now;
                LocalNotify.Instance.RegisterScheduleNotification((int)time.TotalSeconds, content, "Hi, shopkeeper!", "Ting Ting!!!");
            }

            LocalNotify.Instance.SetScheduleNotification();
        }
        else
        {
            // Compares against the saved leave time, so a day that passed while away resets the
            // daily counters.
            CheckTime(stateModel.LastLeaveTime);
            LocalNotify.Instance.ClearAllNotifications();
            LocalNotify.Instance.CancelAllNotifications();
        }
    }
    /// <summary>
    /// 注册离线奖励通知
    /// </summary>
    /// <param name="hours"></param>
    void RegisterOffLineRewardNotification(double hours)
    {
        DateTime nextDate = GetNextDateAtHour(hours);
        TimeSpan time = nextDate - TimeManager.Now;
        // Example: at 10:30 with hours 12 this is 5400 s, and the message shows speed × 5400.
        double seconds = time.TotalSeconds;
        double reward = gameModel.GetOffLineEarningSpeed() * seconds;
        // When the earning speed is zero there is no earning notice.
        if (reward>0)
        {
            string text = string.Format("Hey, boss, the store has earned {0}. Please come back soon!", Extend.NumberToString(reward));
            LocalNotify.Instance.RegisterScheduleNotification((int)seconds, text, "Hi, shopkeeper!", "Ting Ting!!!");
        }
    }

    /// <summary>
    /// 获取下一个的整点时分
    /// </summary>
    /// <param name="hours"></param>
    /// <returns></returns>
    public static DateTime GetNextDateAtHour(double hours)
    {
        TimeSpan time = TimeManager.Now.TimeOfDay;
        // If the hour is still ahead today, the gap is added to now. Otherwise, equal hours
        // included, it is that hour tomorrow. Example: at 18:00, hours 17 gives 17:00 the next
        // day.
        if (hours > time.TotalHours)
        {
            return TimeManager.Now.AddHours(hours - time.TotalHours);
        }
        else
        {
            return DateTime.Today.AddDays(1).AddHours(hours);
        }
    }
    #region Vip信息处理-每日钻石重置
    /// <summary>
    /// 获取VIP每日奖励（钻石）
    /// </summary>
    [ListenEvent(InputEvent.GetVipDailyReward)]
    void GetVipDailyReward()
    {
        // The pending VIP diamonds are queued once and then zeroed, so a second request does
        // nothing until the next day's reset.
        if (rewardModel.VipDiamondReward > 0)
        {
            rewardModel.AddReward(new RewardData()
            {
                type = RewardType.Dimond,
                value = rewardModel.VipDiamondReward
            });
            Analysis.AnalysisManager.Instance.Event("DiamondOutPut", "Type", "Member", "Count", rewardModel.VipDiamondReward);
            rewardModel.VipDiamondReward.Value = 0;
        }
    }

    void CheckTime(DateTime lastTime)
    {
        var currentTime = TimeManager.Now;
        // A later year or a later day of the year counts as a new day. Example: 31 Dec to 1 Jan
        // passes through the year check.
        if (currentTime.Year > lastTime.Year || currentTime.DayOfYear > lastTime.DayOfYear)
        {
            // Spins and VIP diamonds are set to the daily amounts, not added to unused ones.
            rewardModel.LotteryTimes = stateModel.basicData.SkipLimit;
            if (stateModel.Vip)
            {
                rewardModel.VipDiamondReward.Value = stateModel.basicData.MemberReward;
                Dispatch(RewardEvent.OnVipDailyReward);
            }
            GetModel<SigninModel>().IsSigned = false;
            Log("New Day!");
        }
    }
    #endregion

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        // Compared with the previous frame's time, so crossing midnight during play triggers the
        // reset once.
        CheckTime(lastCheckTime);
        lastCheckTime = TimeManager.Now;
    }
}
