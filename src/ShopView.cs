/*
 * Shows the store window: when enabled it lays out either the title or a gift banner, depending on
 * whether the store model reports the gift as open, and fills the grid with goods configs of kind
 * 1. While the gift shows, a repeating call refreshes its countdown text every second until the
 * window is disabled. Tapping a goods item or the gift button sends the chosen goods as a BuyGoods
 * input event.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using GameConfig;
using System;
using Dorrimex.Util;

public class ShopView :UIWindow
{
    public Transform grid;
    public GameObject prefab;
    public GameObject titleObj;
    public GameObject giftObj;
    public ScrollRect scrollRect;
    public Text timer_text;
    protected override void OnEnable()
    {
        base.OnEnable();
        UpdateView();
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        // Stops the UpdateTimer repetition started in UpdateView, so the next OnEnable does not
        // start a second one alongside it.
        CancelInvoke();
    }
    private void UpdateView()
    {
        var model = GetModel<StoreModel>();
        if (model.IsGiftOpen())
        {
            // The gift banner takes space above the list, so the scroll area sits at y -152 here
            // instead of -30.
            scrollRect.transform.localPosition = new Vector3(0, -152, 0);
            titleObj.SetActive(false);
            giftObj.SetActive(true);
            // The method is found by its name string, so renaming UpdateTimer silently breaks the
            // countdown; the zero delay fills the text at once.
            InvokeRepeating("UpdateTimer", 0, 1f);
        }
        else
        {
            titleObj.SetActive(true);
            giftObj.SetActive(false);
            scrollRect.transform.localPosition = new Vector3(0, -30, 0);
        }

        var configs = GetConfig<GameConfig.GoodsPriceCfg>().configs.Where(goods => goods.GoodsKind == 1).ToList();
        // The callback indexes the filtered list by i, so it relies on i staying below
        // configs.Count.
        UpdateGrid(grid, prefab, configs.Count, (i, obj) =>
        {
            var item = obj.GetComponent<ShopItemView>();
            item.SetData(configs[i]);
            item.onClick = OnClickItem;
        });
    }
    private void OnClickItem(GameConfig.GoodsPrice goods)
    {
        if (goods != null)
        {
            Dispatch(InputEvent.BuyGoods, goods);
        }
    }
    private void UpdateTimer()
    {
        timer_text.text = TimeUtil.ToTimeString(GetModel<StoreModel>().GetLeftGiftTime());
    }
    public void BuyGiftBtn()
    {
        var gift = GetModel<StoreModel>().GetGiftData();
        if (gift != null)
        {
            Dispatch(InputEvent.BuyGoods, gift);
        }
    }
}
