/*
 * Shows one level-up reward, with both sprite and description supplied by RewardTypeConfig from
 * the same RewardData.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpRewardItemView : GameBehaviour
{
    public Image image;
    public Text des;

    public void SetData(RewardData reward)
    {
        BaseScriptConfig<RewardTypeConfig>.Instance.SetRewardSprite(image,reward);
        des.text = BaseScriptConfig<RewardTypeConfig>.Instance.GetRewardDes(reward);
    }
}
