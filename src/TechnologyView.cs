/*
 * Shows a scrollable list of technology upgrade entries, built from config and the model's current
 * level per type, beside a detail panel for the selected entry with its level, icon, description,
 * price and buy button. The list is rebuilt on enable and when the current-level event fires.
 * Clicking an entry fills the panel unless the model reports it locked. Buying dispatches an input
 * event for the selected entry, then refreshes the panel for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorrimex.Util;
using GameConfig;
using UnityEngine;
using UnityEngine.UI;

public class TechnologyView : View
{
    public Text level;
    public Text cost;
    public Text des;
    public Image iconImage;
    public Button buyBtn;
    public ScrollLoop scrollLoop;
    public GameObject itemPrefab;
    public Transform parent;

    private List<TechnologyItemView> items = new List<TechnologyItemView>();
    private TechnologyModel technologyModel;
    private TechnologyValue currentItem;

    protected override void Awake()
    {
        base.Awake();

        technologyModel = GetModel<TechnologyModel>();

        buyBtn.onClick.AddListener(OnClickBuyBtn);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        UpdateView();
    }

    [ListenEventType(TechnologyEvent.OnCurLevelUpdate)]
    private void UpdateView()
    {
        var configs = GetConfig<TechnologyValueCfg>().configs;
        var valueConfigs = new List<TechnologyValue>();
        foreach (TechnologyType one in Enum.GetValues(typeof(TechnologyType)))
        {
            // The entry at current level + 1 is the next one to buy for each type; a type with no
            // such config adds nothing. The list ends up as all next entries, then reached levels
            // per type, then later levels per type.
            var value = configs.Find(a => a.Level == technologyModel.curLevels[one] + 1 && a.BuffName1 == (int) one);
            if (value != null)
                valueConfigs.Add(value);
        }

        foreach (TechnologyType one in Enum.GetValues(typeof(TechnologyType)))
        {
            var reachedLevels = configs.Where(a => a.Level < technologyModel.curLevels[one] + 1 && a.BuffName1 == (int) one)
                .ToList();
            // Descending, so owned levels 1, 2 and 3 are listed as 3, 2, 1.
            reachedLevels.Sort((v1, v2) => v2.Level.CompareTo(v1.Level));
            valueConfigs.AddRange(reachedLevels);
        }

        foreach (TechnologyType one in Enum.GetValues(typeof(TechnologyType)))
        {
            var laterLevels = configs.Where(a => a.Level > technologyModel.curLevels[one] + 1 && a.BuffName1 == (int) one);
            valueConfigs.AddRange(laterLevels);
        }

        scrollLoop.InitChilds(valueConfigs.Count, itemPrefab, (i, o) =>
        {
            var view = o.GetComponent<TechnologyItemView>();
            view.SetData(valueConfigs[i], OnClickItem);
            // Selection survives a rebuild because entries are matched by reference to
            // currentItem.
            view.SetSelect(valueConfigs[i] == currentItem);
        });

        // Only the first build auto-selects, and it needs at least one entry in valueConfigs.
        if (currentItem == null)
            OnClickItem(valueConfigs[0]);
    }

    private void OnCurLevelUpdate()
    {
        foreach (var item in items)
        {
            item.UpdateView();
        }
    }

    private void OnClickItem(TechnologyValue value)
    {
        var model = GetModel<TechnologyModel>();
        if (model.IsLock(value))
            return;
        currentItem = value;
        UpdateSelect();
        level.text = "LV." + currentItem.Level;
        SpriteConfig.Instance.SetSprite(iconImage, currentItem);
        iconImage.SetNativeSize();
        des.text = currentItem.Buffdesc;
        // An owned entry hides the button; a buyable one shows it with its formatted price.
        if (model.IsOwned(currentItem))
            buyBtn.gameObject.SetActive(false);
        else if (model.IsCanBuy(currentItem))
        {
            cost.text = currentItem.BuffPrice.NumberToString();
            buyBtn.gameObject.SetActive(true);
        }
    }

    private void UpdateSelect()
    {
        var views = parent.GetChilds<TechnologyItemView>();
        foreach (var view in views)
        {
            view.SetSelect(view.data == currentItem);
        }
    }

    public void OnClickBuyBtn()
    {
        if (currentItem != null)
            Dispatch(InputEvent.BuyTechnology, currentItem);
        // Re-runs the panel update so the button reflects the purchase once the model records it.
        OnClickItem(currentItem);
    }
}
