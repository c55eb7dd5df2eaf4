/*
 * Shows the store's detail panel for the selected element and the one buy button that suits it.
 * UpdateView rebuilds the scrolling list with a StoreItemView per level, each pointing back here,
 * then selects or refreshes the current element. Item clicks come back through
 * SelectCurElement(Goods), while SelectCurElement(int) also scrolls the list. UpdateCurElement
 * highlights the matching item, fills the name, level and stat bars, and sets buyType, which
 * OnClickBuy sends with the element id.
 */
using UnityEngine;
using UnityEngine.UI;
using GameConfig;
using System.Linq;
using UnityEngine.U2D;

public class StoreView : View
{
    public Text nameLab;
    public Text levelLab;
    public Text diamondLab;
    public Text coinLab;
    public Image shadow;
    public Image sprite;
    public SliderGroup charm;
    public SliderGroup earning;
    public Button diamondBtn;
    public Button coinBtn;
    public Button freeBtn;
    public Button guideBtn;
    public ScrollLoop scrollLoop;
    public GameObject itemPrefab;
    public Transform parent;
    StoreModel storeModel;
    /// <summary>
    /// Written only by UpdateCurElement, so it matches whichever buy button is showing.
    /// </summary>
    StoreModel.BuyType buyType;
    /// <summary>
    /// Null until the first UpdateView; OnClickBuy and UpdateCurElement need it set.
    /// </summary>
    Goods currentItem;

    protected override void Awake()
    {
        base.Awake();
        storeModel = GetModel<StoreModel>();        
    }

    public void OnClickBuy()
    {       
        // The element's config id is sent, not its level; UpdateView then redraws the list and
        // buttons from the model's state after the dispatch.
        Dispatch(InputEvent.BuyElement, currentItem.Vo.id, buyType);
        UpdateView();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // UpdateView already selects the top coin level on first build; the check below reselects
        // it on a later opening if a free buy is available, and SelectCurElement skips it when
        // already selected.
        UpdateView();
        // A free buy available on opening selects that top coin level so the ad button shows.
        if (storeModel.CanBuyElementByFree(storeModel.MaxGlodCanBuyLevel))
        {
            SelectCurElement(storeModel.MaxGlodCanBuyLevel);
        }
        // buyType is AdReward only when the free button is showing, so this records a ready
        // rewarded video on opening.
        if(buyType == StoreModel.BuyType.AdReward)
        {
            Dorrimex.Analysis.AnalysisManager.Instance.Event("RewardVideo", "Type", "Shop", "State", "Ready");
        }
    }

    public void SelectCurElement(int level)
    {
        // Reselecting the current level does not scroll again.
        if (currentItem!=null && currentItem.level== level)
        {
            return;
        }
        currentItem = storeModel.GetGoodsByLevel(level);
        // Levels start at 1 and scroll indices at 0.
        scrollLoop.SetIndex(level-1);
        UpdateCurElement();
    }

    /// <summary>
    /// Used by item clicks, where the item is already in view, so there is no scroll and no early
    /// return.
    /// </summary>
    public void SelectCurElement(Goods goods)
    {
        currentItem = goods;     
        UpdateCurElement();
    }

    void UpdateCurElement()
    {
        if (storeModel.newElementFlag == currentItem.level)
        {
            // Viewing the new element clears its flag.
            storeModel.newElementFlag = 0;
        }

        // Items without a StoreItemView are skipped; only the item whose element equals
        // currentItem is selected.
        for (int i = 0; i < parent.childCount; i++)
        {
            var item = parent.GetChild(i).GetComponent<StoreItemView>();
            if (item)
            {
                item.SetSelect(item.element == currentItem);
            }
        }

        SpriteConfig.Instance.SetSprite(currentItem, sprite, shadow);
        levelLab.text = "LV." + currentItem.level;
        nameLab.text = currentItem.Vo.SanckName;
 
        charm.value = currentItem.Vo.CharmUp;
        // Bars are kept at least 0.1 so zero stats still show a sliver.
        if(charm.value<0.1f)
        {
            charm.value = 0.1f;
        }
        earning.value = currentItem.Vo.EarningUp;
        if (earning.value < 0.1f)
        {
            earning.value = 0.1f;
        }

        // All four buttons are hidden first so at most one shows; a level past the diamond limit
        // shows none and leaves buyType as it was.
        freeBtn.gameObject.SetActive(false);
        coinBtn.gameObject.SetActive(false);
        diamondBtn.gameObject.SetActive(false);
        guideBtn.gameObject.SetActive(false);


        // During the guide the guide button overrides every other buy type.
        if (GuideView.IsGuiding)
        {
            guideBtn.gameObject.SetActive(true);
            buyType = StoreModel.BuyType.Guide;
        }
        else if (currentItem.level == storeModel.MaxGlodCanBuyLevel && storeModel.CanBuyElementByFree(currentItem.level))
        {
            buyType = StoreModel.BuyType.AdReward;
            freeBtn.gameObject.SetActive(true);
        }
        else if (currentItem.level <= storeModel.MaxGlodCanBuyLevel)
        {            
            // Example with a coin limit of 5 and a free buy: level 5 gets AdReward, level 3 gets
            // Glod with its current price.
            coinLab.text = Extend.NumberToString(currentItem.currentPrice);
            buyType = StoreModel.BuyType.Glod;
            coinBtn.gameObject.SetActive(true);
        }
        else if (currentItem.level <= storeModel.MaxDimondCanBuyLevel)
        {
            diamondLab.text = currentItem.Vo.sanckDemond.ToString();
            buyType = StoreModel.BuyType.Dimond;
            diamondBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The discount level changes coin prices and tags on the items, so the list is rebuilt.
    /// </summary>
    [ListenEventType(TechnologyEvent.OnCurLevelUpdate)]
    void OnCurLevelUpdate(TechnologyType type)
    {
        if(type == TechnologyType.Discount)
        {
            UpdateView();
        }
    }

    [ListenEventType(GameEvent.OnElementMaxLevelUpdate)]
    void UpdateView()
    {
        // One item per element config, with item i showing level i + 1.
        scrollLoop.InitChilds(GetConfig<GameConfig.ElemtValueCfg>().configs.Count, itemPrefab, (i, obj) =>
        {
            var item = obj.GetComponent<StoreItemView>();           
            // Item i asks the model for level i + 1, matching the index used by SelectCurElement's
            // scroll.
            var data = storeModel.GetGoodsByLevel(i + 1);
            item.SetData(data, this);
        });

        // The first build selects the top coin level; later builds refresh the current choice.
        if (currentItem == null)
        {
            SelectCurElement(storeModel.MaxGlodCanBuyLevel);
        }
        else
        {
            UpdateCurElement();
        }
    }
}
