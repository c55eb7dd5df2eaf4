/*
 * Renders one store entry for a Goods element and passes clicks to the StoreView that owns it.
 * SetData stores the element and that view, then UpdateView compares the element's level with the
 * store model's coin and diamond limits to pick a locked, free, coin or diamond display. The
 * models are cached in Awake, so SetData must not run before it. OnPointerClick hands the element
 * to StoreView.SelectCurElement, which drives SetSelect on every item and may clear the
 * new-element flag that UpdateNewTagState reads.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.U2D;

public class StoreItemView : View,IPointerClickHandler
{
    public GameObject bg0;
    public GameObject bg1;
    public Text _name;
    public Text level;
    public Text level2;
    public Text cost;
    public Image elementSprite;
    public Image eleShadow;
    public Image tagSprite;

    public Image icon;
    public Image selectImage;
    public Image redLine;
    public Image freeTag;
    public Image newTag;

    /// <summary>
    /// Set only through SetData; StoreView compares it with its current selection to decide which
    /// item is highlighted.
    /// </summary>
    public Goods element { get; private set; }
    /// <summary>
    /// Indexed by the integer value of StoreModel.BuyType in SetBuyTypeIcon.
    /// </summary>
    public Sprite[] buyTypeSprites;
    StateModel stateModel;
    StoreModel storeModel;
    TechnologyModel technologyModel;
    StoreView storeView;

    SpriteAtlas spriteAtlas;
    protected override void Awake()
    {
        base.Awake();
        stateModel = GetModel<StateModel>();
        storeModel = GetModel<StoreModel>();
        technologyModel = GetModel<TechnologyModel>();
    }
    public void SetData(Goods data, StoreView storeView)
    {
        element = data;
        this.storeView = storeView;
        UpdateView();
    }

    public void UpdateView()
    {
        // Fetched on every update rather than in Awake, so the atlas current at refresh time is
        // used.
        spriteAtlas = SpriteConfig.Instance.ElementAtlas;

        // Levels beyond diamond reach show only the locked background and level, skipping all
        // later setup.
        if (element.level>storeModel.MaxDimondCanBuyLevel)
        {
            // Locked entries return before the name, tags, price and new tag are set, so those
            // keep whatever they showed last.
            level2.text = "LV." + element.Vo.id;
            bg0.gameObject.SetActive(true);
            bg1.gameObject.SetActive(false);
            return;
        }

        _name.text = element.Vo.SanckName;

        // A missing sprite disables the image instead of leaving a sprite from an earlier level
        // visible.
        var iconSprite = spriteAtlas.GetSprite(element.Vo.IconName);
        if (iconSprite)
        {
            elementSprite.enabled = true;
            elementSprite.sprite = iconSprite;
        }
        else
        {
            elementSprite.enabled = false;
        }

        var shadowSprite = spriteAtlas.GetSprite(element.Vo.ShadowName);
        if (shadowSprite)
        {
            eleShadow.enabled = true;
            eleShadow.sprite = shadowSprite;
        }
        else
        {
            eleShadow.enabled = false;
        }

        level.text = "LV." + element.Vo.id;
       
        // Tags are reset first because items are reused for other levels.
        tagSprite.enabled = false;
        redLine.enabled = false;
        freeTag.gameObject.SetActive(false);
        
        // The top coin level with a free buy shows its coin price struck through under a free tag.
        if (element.level == storeModel.MaxGlodCanBuyLevel && storeModel.CanBuyElementByFree(element.level))
        {
            // Example with a coin limit of 5, a diamond limit of 8 and a free buy at 5: level 5
            // lands here, levels 1 to 4 take the coin branch, 6 to 8 the diamond branch, and 9
            // returned as locked above.
            var goods = storeModel.GetGoodsByLevel(element.level);
            cost.GetComponent<PriceTextCtr>().SetValue(StoreModel.BuyType.Glod, goods.currentPrice, false);
            SetBuyTypeIcon(icon, StoreModel.BuyType.Glod);
            redLine.enabled = true;
            freeTag.gameObject.SetActive(true);
        }
        else if (element.level <= storeModel.MaxGlodCanBuyLevel)
        {
            // Only coin-priced levels get the discount tag; a rate of 0 or below leaves it
            // disabled from the reset above.
            var discountRate = technologyModel.GetCurDiscountRate();
            if(discountRate> 0)
            {
                // The tag sprite name comes from the rate as a percent: 0.15 gives "_15".
                var tagName = string.Format("_{0}", (int)(discountRate * 100));
                tagSprite.enabled = true;
                SpriteConfig.Instance.SetSprite(tagSprite, SpriteConfig.Instance.ShopAtlas.GetSprite(tagName));
            }

            // Coin prices come from the model's goods for this level, while diamond prices come
            // from the element's own config.
            var goods = storeModel.GetGoodsByLevel(element.level);
            cost.GetComponent<PriceTextCtr>().SetValue(StoreModel.BuyType.Glod, goods.currentPrice, true);
            SetBuyTypeIcon(icon, StoreModel.BuyType.Glod);
        }
        else if (element.level <= storeModel.MaxDimondCanBuyLevel)
        {
            cost.text = element.Vo.sanckDemond.ToString();
            cost.GetComponent<PriceTextCtr>().SetValue(StoreModel.BuyType.Dimond, element.Vo.sanckDemond, true);
            SetBuyTypeIcon(icon, StoreModel.BuyType.Dimond);
        }
        // Every level reaching this point matched one branch above, since anything past the
        // diamond limit already returned.
        bg0.gameObject.SetActive(false);
        bg1.gameObject.SetActive(true);

        UpdateNewTagState();
    }

    private void SetBuyTypeIcon(Image icon, StoreModel.BuyType buyType)
    {
        // buyTypeSprites is indexed by the BuyType value, so it must hold a sprite for each type
        // used.
        var index = (int)buyType;
        icon.sprite = buyTypeSprites[index];
    }

    public void SetSelect(bool value)
    {
        // Skips repeat calls so the scale tween is not restarted.
        if (selectImage.enabled == value)
            return;

        // The image's enabled state doubles as the selection state that the check above reads.
        selectImage.enabled = value;

        if (value)
        {
            bg1.transform.DOScale(1.02f, 0.2f);
        }
        else
        {
            bg1.transform.DOScale(1f, 0.2f);
        }
    }

    /// <summary>
    /// Clicks rely on storeView from SetData.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        
        // Locked items cannot be selected.
        if (element.level > storeModel.MaxDimondCanBuyLevel)
        {
            return;
        }
        storeView.SelectCurElement(element);
        // SelectCurElement zeroes newElementFlag when it matches this level, so this call hides
        // the tag on the clicked item.
        UpdateNewTagState();
    }

    void UpdateNewTagState()
    {
        // newElementFlag holds a level, and StoreView sets it to 0 to clear it, which matches no
        // entry since levels start at 1.
        if (storeModel.newElementFlag == element.level)
        {
            newTag.gameObject.SetActive(true);
        }
        else
        {
            newTag.gameObject.SetActive(false);
        }
    }
}
