/*
 * Level-up window. On a level update it shows the new level, fills a grid with the rewards passed
 * in, and draws progress through the current band of levelRange levels. The slider is hidden once
 * the level reaches the number of level configs. Otherwise it spans from the band's start level to
 * its end and places a labelled marker for each level in the band that grants diamonds.
 */
using System.Collections.Generic;
using Dorrimex.Util;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameConfig;

public class LevelUpView : UIWindow
{
    public Text levelLab;
    public Text startLevel;
    public Text endLevel;
    public Slider slider;
    public Transform rewardGroup;
    public Transform startPos;
    public Transform endPos;
    public Transform pointRoot;
    public GameObject rewardPoint;

    public GameObject rewardItem;
    public int levelRange = 8;

   

    [ListenEventType(GameStateEvent.OnLevelUpdate)]
    public void OnLevelUp(int level, List<RewardData> rewards)
    {
        // The displayed level is read from the model, not from the event's level argument.
        var model = GetModel<StateModel>();
        var curLv = model.Level.Value;
        SetLevelText(levelLab, curLv);
        SetRewards(rewards);
        SetSlider(curLv);
        Show();
        AudioManager.PlayClip(AudioManager.Clip.玩家升级);

        Dorrimex.Analysis.AnalysisManager.Instance.Event("Level", "Level", curLv);
    }

    private void SetRewards(List<RewardData> rewards)
    {
        UpdateGrid(rewardGroup, rewardItem, rewards.Count, (i, obj) =>
        {
            var item = obj.GetComponent<LevelUpRewardItemView>();
            item.SetData(rewards[i]);
        });
    }

    void SetSlider(int curLv)
    {
        var list = GetConfig<LevelValueCfg>().configs;
        if (curLv >= list.Count) //已经满级
        {
            slider.gameObject.SetActive(false);
            return;
        }
        slider.gameObject.SetActive(true);
        // For example, with levelRange 8 and 20 configs, level 18 gives index 2, start 16, end
        // min(20,24)=20, total 4, cur 2 and slider value 0.5.
        var index = curLv / levelRange; //当前段数 

        var start = index * levelRange; //起点等级
        // The last band is cut short at list.Count, so total can be less than levelRange.
        var end = Mathf.Min(list.Count, (index + 1) * levelRange); //结束等级
        var total = end - start;
        var cur = curLv - start;

        var value = cur / (float) total;

        slider.value = value;
        SetLevelText(startLevel, start);
        SetLevelText(endLevel, end);
        // Old markers are removed first, so repeated level-ups don't stack them.
        pointRoot.ClearChild();
        for (int i = start + 1; i <= end; i++)
        {
            var config = GetConfig<LevelValue>(i);
            if (config.DiamondsReward>0)
            {
                // Markers use the same fraction as the slider, so in the example above level 20
                // gives 4/4 and sits at endPos.
                var delta = (i - start) / (float) total;

                var pos = Vector3.Lerp(startPos.position, endPos.position, delta);
                var point = Instantiate(rewardPoint, pointRoot);
                point.transform.position = pos;
                SetLevelText(point.GetComponentInChildren<Text>(), i);
                point.SetActive(true);
            }
        }
    }

    void SetLevelText(Text text, int level)
    {
        text.text = "Lv." + level;
    }
}
