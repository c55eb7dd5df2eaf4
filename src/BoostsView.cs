/*
 * Builds one BoostsItemView per boost config each time the panel is enabled and routes each row's
 * click to OnBuy. A purchase turns on effectMask, plays a sound and the boost effect, and only
 * when the effect finishes does it hide the mask and dispatch BuyBoosts with the chosen boost.
 */
using System;
using UnityEngine;

public class BoostsView : View
{
    public Transform grid;
    public Transform effectRoot;
    public GameObject itemPrefab;
    public GameObject effectMask;
    protected override void OnEnable()
    {
        base.OnEnable();
        effectMask.gameObject.SetActive(false);
        UpdateView();
    }

    void UpdateView()
    {
        var cfgs = this.GetConfig<GameConfig.BoostsCfg>().configs;
        UpdateGrid(grid, itemPrefab, cfgs.Count, (int i, GameObject obj) =>
        {
            var script = obj.GetComponent<BoostsItemView>();
            script.SetData(cfgs[i]);
            script.OnBuy = OnBuy;
        });
    }

    void OnBuy(GameConfig.Boosts boosts)
    {
        effectMask.gameObject.SetActive(true);
        AudioManager.PlayClip(AudioManager.Clip.时光机);
        BaseScriptConfig<EffectConfig>.Instance.PlayEffect(EffectConfig.EffectAsset.Boots, effectRoot).GetComponent<EffectController>().OnFinish = () =>
         {
             effectMask.gameObject.SetActive(false);
             Dispatch(InputEvent.BuyBoosts, boosts);
         };
     
    }
}
