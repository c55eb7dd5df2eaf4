/*
 * Popup that opens whenever a reward of type Element is added. It shows that element's icon, name
 * and level.
 */
using Dorrimex.Event;
using Dorrimex.Util;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Dorrimex.UI
{
    public class ElementConfirmView : UIWindow
    {
        public Image icon;
        public Text nameLab;
        public Text lvLab;

        [ListenEventType(RewardEvent.OnAddReward)]
        public void OnTrigger(RewardData reward)
        {
            if (reward.type == RewardType.Element)
            {
                // The reward's value is cast to int and used as the element level.
                UpdateView((int)reward.value);
                Show();
                AudioManager.PlayClip(AudioManager.Clip.获得物品);
            }
        }

        public void UpdateView(int level)
        {
            var element = this.GetConfig<GameConfig.ElemtValue>(level);
            SpriteConfig.Instance.SetSprite(element, icon);
            nameLab.text = element.SanckName;
            // Level text comes from TextConfig rather than a plain number format.
            BaseScriptConfig<TextConfig>.Instance.SetLevelText(lvLab, level);
        }
        public void OnClick()
        {
            Close();
        }
    }
}
