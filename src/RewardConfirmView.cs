/*
 * Queues every non-Element reward from OnAddReward or SetData and shows them one at a time. The
 * first arrival opens the window and plays a sound. Each confirm or close dispatches ConfirmReward
 * for diamond, gold and avatar rewards, then shows the next queued reward, and the window closes
 * once the queue is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 奖励确认界面
/// </summary>
public class RewardConfirmView : UIWindow
{
    public Text desText;
    public Image icon;
    public GameObject coinGroup;
    List<RewardData> rewards = new List<RewardData>();
    /// <summary>
    /// The reward currently on screen; it is null when nothing is showing.
    /// </summary>
    RewardData reward;
    bool isShowing = false;
    bool isPlayedEffect;
    public void SetData(RewardData reward)
    {
        OnGetReward(reward);
    }

    [ListenEvent(RewardEvent.OnAddReward)]
    public void OnGetReward(RewardData reward)
    {
        if (reward.type != RewardType.Element)
        {
            rewards.Add(reward);
            // While a reward is on screen, new arrivals only join the queue and appear after the
            // earlier ones are confirmed.
            if (!isShowing)
            {
                isShowing = true;
                isPlayedEffect = false;
                if (rewards.Count > 0)
                {
                    Show();
                    AudioManager.PlayClip(AudioManager.Clip.获得物品);
                    ShowNextReward();
                }
            }
        }


    }

    void ShowNextReward()
    {
        if (rewards.Count > 0)
        {
            reward = rewards[0];
            // Rewards are taken from the front, so they appear in arrival order.
            rewards.RemoveAt(0);
            desText.text = BaseScriptConfig<RewardTypeConfig>.Instance.GetRewardDes(reward);
            BaseScriptConfig<RewardTypeConfig>.Instance.SetRewardSprite(icon, reward);
            icon.SetNativeSize();
        }
        else
        {
            // Resetting isShowing lets the next incoming reward reopen the window.
            isShowing = false;
            reward = null;
            base.Close();
        }
    }

    public void OnConfirm()
    {
        if (reward != null)
        {
            // Other reward types are shown but not dispatched as ConfirmReward.
            if (reward.type == RewardType.Dimond || reward.type == RewardType.Glod ||
                reward.type == RewardType.Avatar)
            {
                Dispatch(InputEvent.ConfirmReward, reward);
            }
        }
        ShowNextReward();
    }

    /// <summary>
    /// Closing counts as confirming, so each reward is still processed; base.Close runs only after
    /// the queue empties.
    /// </summary>
    public override void Close()
    {
        OnConfirm();
    }
}
