/*
 * A window announcing a newly reached maximum element level. When
 * GameEvent.OnElementMaxLevelUpdate arrives, it opens itself, plays a sound, and fills icons,
 * sliders, name, level and reward from the ElemtValue config at that level. It also previews the
 * next level when that level is configured.
 */
using Dorrimex.Util;
using GameConfig;
using UnityEngine;
using UnityEngine.UI;
public class UnlockElementView : UIWindow
{
    public Image curIcon;
    public Image iconLeft;
    public Image iconRight;
    public Image nextIcon;
    public Text eleName;
    public Text eleLv;
    public Text rewardLab;
    public SliderGroup earningSlider;
    public SliderGroup charmSlider;
    [ListenEventType(GameEvent.OnElementMaxLevelUpdate, 0)]
    public void OnLevelChange()
    {
        Show();
        AudioManager.PlayClip(AudioManager.Clip.玩家升级);
        UpdateView();
    }
    public void UpdateView()
    {
        int curLv = this.GetModel<GameModel>().MaxElementLevel;
        var cur = this.GetConfig<GameConfig.ElemtValue>(curLv);
        // With no config for the level, the view keeps its previous contents.
        if (cur == null)
            return;
        SpriteConfig.Instance.SetElementSprite(curLv, curIcon);
        // Both side icons show the previous level, curLv-1.
        SpriteConfig.Instance.SetElementSprite(curLv-1, iconLeft);
        SpriteConfig.Instance.SetElementSprite(curLv-1, iconRight);
        earningSlider.value = cur.EarningUp;
        charmSlider.value = cur.CharmUp;
        BaseScriptConfig<TextConfig>.Instance.SetLevelText(eleLv,cur.id);
        eleName.text = cur.SanckName;
        // The reward label appears only when SanckReward is positive.
        if (cur.SanckReward > 0)
        {
            rewardLab.gameObject.SetActive(true);
            rewardLab.text = Extend.NumberToString(cur.SanckReward,false);
        }
        else
        {
            rewardLab.gameObject.SetActive(false);
        }
        var next = this.GetConfig<ElemtValue>(curLv+1);
        if (next != null)
        {
            nextIcon.gameObject.SetActive(true);
            SpriteConfig.Instance.SetSprite(next,nextIcon);
        }
        else
        {
            nextIcon.gameObject.SetActive(false);
        }
    }
}
