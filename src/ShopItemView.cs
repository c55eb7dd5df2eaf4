/*
 * Shows one gem shop entry from a GoodsPrice: price with a "$" prefix, count, hot marker, and tag
 * and icon sprites. On click it passes that same entry to whatever onClick callback the owner
 * assigned.
 */
using UnityEngine.UI;
using UnityEngine;
using System;

/// <summary>
/// 商店宝石子项视图
/// </summary>
public class ShopItemView : View
{
    public Text priceText;
    public Text countText;
    public Image icon;
    public Image tagImage;
    public GameObject hotObj;
    public Action<GameConfig.GoodsPrice> onClick;

    GameConfig.GoodsPrice goods;
    public void SetData(GameConfig.GoodsPrice goods)
    {
        this.goods = goods;
        priceText.text = "$" + goods.Price;
        countText.text = goods.Goods.ToString();
        // Any nonzero HotLabel shows the hot marker.
        hotObj.SetActive(goods.HotLabel == 0 ? false : true);
        SpriteConfig.Instance.SetGemTagSprite(tagImage, goods);
        SpriteConfig.Instance.SetGemIconSprite(icon, goods);

    }

    public void OnClick()
    {
        // With no callback assigned, clicks are ignored.
        if (onClick != null)
        {
            onClick(goods);
        }
    }
}
