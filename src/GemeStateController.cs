/*
 * Seeds starting money, diamonds and box timer for a fresh save, then gives offline gold. On pause
 * or quit it stamps LastLeaveTime. On resume, and once at Init, it turns the time since that stamp
 * into pending OffLineReward and dispatches OnOffLineReward.
 */
using System;
using System.Numerics;
using UnityEngine;

public class GemeStateController : Controller
{
    StateModel gameState;
    private GameModel gameModel;
    private TechnologyModel technologyModel;

    public GemeStateController() : base()
    {

    }

    public override void Init()
    {
        base.Init();

        gameModel = GetModel<GameModel>();
        gameState = GetModel<StateModel>();
        technologyModel = GetModel<TechnologyModel>();

        //数据配置
        var basicDate = gameState.basicData;
        // Only a save that has not been loaded gets the starting values; loaded saves keep their
        // own.
        if (!gameState.isLoadData)
        {
            gameState.CurrentMoney.Value = (BigInteger)basicDate.InitialGold;
            gameState.Diamond.Value = basicDate.InitialDiamonds;
            gameState.BoxTimer = basicDate.GetBoxSpacng;
        }

        CheckOffLineReward();
    }

    [ListenEvent(ApplicationEvent.OnApplicationPause)]
    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            SetOfflineState();
        }
        else
        {
            CheckOffLineReward();
        }
    }

    [ListenEvent(ApplicationEvent.OnApplicationQuit)]
    void OnApplicationQuit()
    {
        SetOfflineState();
    }

    #region 离线处理
    /// <summary>
    /// 检查离线奖励
    /// </summary>
    private void CheckOffLineReward()
    {
        var offLineTime = TimeManager.Now - gameState.LastLeaveTime;
        Log("当前时间为：" + TimeManager.Now);
        // Absences under a minute give nothing.
        if (offLineTime.TotalSeconds >= 60)
        {
            // OfflineMax is in hours. Example: OfflineMax 2 caps at 7200 s, so a 3-hour absence
            // (10800 s) pays 7200 × earning speed.
            var seconds = Math.Min(offLineTime.TotalSeconds, gameState.basicData.OfflineMax * 3600);
            var reward = gameModel.GetOffLineEarningSpeed() * seconds;
            // Added on top of any pending reward rather than replacing it; RewardController later
            // pays this out and zeroes it.
            gameState.OffLineReward.Value += reward;
            Log(string.Format("离线奖励：{0},离线总时间为：{1}", Extend.NumberToString(reward), offLineTime.TotalSeconds));
            Dispatch(GameStateEvent.OnOffLineReward);
        }
    }

    /// <summary>
    /// 设置离线状态
    /// </summary>
    private void SetOfflineState()
    {
        gameState.LastLeaveTime = TimeManager.Now;
        Log("当前时间为：" + TimeManager.Now);
        Log(string.Format("保存当前离线时间：{0} ，离线收益速度：{1}", gameState.LastLeaveTime, gameModel.GetOffLineEarningSpeed()));
    }
    #endregion
}
