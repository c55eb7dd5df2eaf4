/*
 * Stats panel showing level, current earnings per second, total earnings and a grid of the
 * player's current technologies. It also runs the level-diamond reward box. UpdateView runs on
 * enable and on OnCurLevelUpdate, and UpdateLevelReward runs on enable and after each claim.
 * Pending rewards sit in RewardModel.levelDiamonds: the first one lights activeBox and is claimed
 * by OnClickRewardBox. With none pending, deactiveBox previews the next higher level that carries
 * a DiamondsReward.
 */
using UnityEngine;
using UnityEngine.UI;
using Dorrimex.Analysis;

/// <summary>
/// 统计面板界面
/// </summary>
public class StatsView : View
{
    public Transform grid;
    public GameObject activeBox;
    public GameObject deactiveBox;
    public GameObject prefab;
    public Text levelLab;
    public Text curEarning;
    public Text totleEarning;
    public Text rewardLevel;
    public Button addButton;
    public Button addButton2;


    protected override void OnEnable()
    {
        base.OnEnable();
        UpdateView();
        UpdateLevelReward();
    }

    [ListenEvent(TechnologyEvent.OnCurLevelUpdate)]
    public void UpdateView()
    {
        var state = GetModel<StateModel>();
        BaseScriptConfig<TextConfig>.Instance.SetLevelText(levelLab, state.Level.Value);
        curEarning.text = GetModel<GameModel>().GetCurrentEarningPerSecond().NumberToString();
        totleEarning.text = state.TotalMoney.Value.NumberToString();
        var techModel = GetModel<TechnologyModel>();
        var infos = techModel.GetCurTechnologys();

        // Both add buttons are parked under this view while the grid is rebuilt. SetParent then
        // appends them as the grid's last children, after the technology items.
        addButton.transform.SetParent(transform);
        addButton2.transform.SetParent(transform);
        UpdateGrid(grid, prefab, infos.Count, (i, obj) =>
        {
            obj.GetComponent<EquipItemView>().SetData(infos[i]);
        });
        // Empty slots become add buttons: no technologies shows two, one technology shows one, and
        // two or more shows none.
        if (infos.Count == 0)
        {
            addButton.transform.SetParent(grid);
            addButton2.transform.SetParent(grid);
            addButton.gameObject.SetActive(true);
            addButton2.gameObject.SetActive(true);
        }
        else if (infos.Count == 1)
        {
            addButton.transform.SetParent(grid);
            addButton.gameObject.SetActive(true);
            addButton2.gameObject.SetActive(false);
        }
        else
        {
            addButton.gameObject.SetActive(false);
            addButton2.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 更新下一个等级奖励界面
    /// </summary>
    void UpdateLevelReward()
    {
        // Both boxes and the text are cleared first, so if no reward exists at all the panel shows
        // neither box.
        activeBox.gameObject.SetActive(false);
        deactiveBox.gameObject.SetActive(false);
        rewardLevel.text = string.Empty;
        var rewardModel = GetModel<RewardModel>();
        var rewardList = rewardModel.levelDiamonds;
        if (rewardList.Count > 0)
        {
            activeBox.gameObject.SetActive(true);
            BaseScriptConfig<TextConfig>.Instance.SetLevelText(rewardLevel, rewardList[0]);
        }
        else
        {
            var state = GetModel<StateModel>();
            // Scans the levels above the current one up to MaxLevel inclusive, skips levels with
            // no config, and stops at the first level with a positive DiamondsReward.
            for (int i = (int)state.Level + 1; i <= state.MaxLevel; i++)
            {
                var v = GetConfig<GameConfig.LevelValue>(i);
                if (v == null)
                {
                    continue;
                }
                if (v.DiamondsReward > 0)
                {
                    deactiveBox.gameObject.SetActive(true);
                    BaseScriptConfig<TextConfig>.Instance.SetLevelText(rewardLevel, i);
                    break;
                }
            }
        }

    }

    /// <summary>
    /// Claims only the oldest pending level reward per click; clicks do nothing when none are
    /// pending.
    /// </summary>
    public void OnClickRewardBox()
    {
        var rewardModel = GetModel<RewardModel>();
        if (rewardModel.levelDiamonds.Count > 0)
        {
            var cfg = GetConfig<GameConfig.LevelValue>(rewardModel.levelDiamonds[0]);
            // The level is removed from the pending list before the diamonds are granted, so the
            // refresh below already sees the next entry.
            rewardModel.levelDiamonds.RemoveAt(0);
            rewardModel.AddReward(new RewardData { type = RewardType.Dimond, value = cfg.DiamondsReward });
            AnalysisManager.Instance.Event("DiamondOutPut", "Type", "Task", "Count", cfg.DiamondsReward);
            Dispatch(RewardEvent.OnOpenLevelReward);
            // Refreshing shows the next pending reward, or the preview of the next rewarding level
            // once the list is empty.
            UpdateLevelReward();
        }


    }

}
