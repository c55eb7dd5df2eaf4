/*
 * One entry in a technology list, bound to a TechnologyValue config and a click callback through
 * SetData. UpdateView chooses between a locked panel (obj0) and the full entry (obj1) using the
 * technology model. In the full entry it shows either a gold price when the item can be bought or
 * an owned label when it is owned. SetSelect toggles a highlight image and scales the full entry
 * up slightly with a tween.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using System;

public class TechnologyItemView : View, IPointerClickHandler
{
    public Text level;
    public Text level2;
    public Text cost;
    public Text des;
    public Text ownedLab;
    public Image iconImage;
    public Image selectImage;
    public Image buyTypeImage;
    public GameObject obj0;
    public GameObject obj1;

    private Action<GameConfig.TechnologyValue> onClick;
    public GameConfig.TechnologyValue data { get; private set; }

    public void OnPointerClick(PointerEventData eventData)
    {       
        // If no callback was given through SetData, the click is ignored.
        onClick?.Invoke(data);
    }

    public void SetData(GameConfig.TechnologyValue cfg, Action<GameConfig.TechnologyValue> onClick)
    {
        this.data = cfg;
        this.onClick = onClick;
        UpdateView();
    }

    public void SetSelect(bool value)
    {
        // The early return avoids restarting the scale tween when the state is unchanged.
        if (selectImage.enabled == value)
            return;

        selectImage.enabled = value;

        if (value)
        {
            // When selected, the entry grows to 1.02 over 0.2 seconds, and it returns to 1 when
            // deselected.
            obj1.transform.DOScale(1.02f, 0.2f);
        }
        else
        {
            obj1.transform.DOScale(1f, 0.2f);
        }
    }

    public void UpdateView()
    {
        var type = (TechnologyType)data.BuffName1;
        var model = GetModel<TechnologyModel>();
        var curLevel = model.curLevels[type];
        level.text = "LV." + data.Level;
        // Both level labels show the same text, one on each panel, so the level is visible whether
        // or not the item is locked.
        level2.text = level.text;

        if (model.IsLock(data))
        {
            obj0.SetActive(true);
            obj1.SetActive(false);
            // A locked entry returns before the icon, description and price are set, so those keep
            // their earlier values until it unlocks.
            return;
        }

        obj0.SetActive(false);
        obj1.SetActive(true);
        SpriteConfig.Instance.SetSprite(iconImage, data);
        des.text = data.Buffdesc;
        // If the item can neither be bought nor is owned, cost and ownedLab keep the visibility
        // they had before.
        if (model.IsCanBuy(data))
        {
            cost.GetComponent<PriceTextCtr>().SetValue(StoreModel.BuyType.Glod, data.BuffPrice, true);
            ownedLab.gameObject.SetActive(false);
            cost.gameObject.SetActive(true);

        }
        else if (model.IsOwned(data))
        {
            cost.gameObject.SetActive(false);
            ownedLab.gameObject.SetActive(true);
        }
    }
}
