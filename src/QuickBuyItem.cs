/*
 * Shows the quick-buy element for the highest element level reached: its price, level and icon. It
 * refreshes when the technology level, a purchase or the max element level changes. A click
 * dispatches QuickBuy. The QuickBuyGuideEvent handler instead opens the store and selects that
 * element, unless a guide is active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;


public class QuickBuyItem : View
{
    public Text price;
    public Text level;
    public Image sncakImage;
    public SpriteAtlas  spriteAtlas;

    StoreModel storeModel;
    GameModel gameModel;

    protected override void Awake()
    {
        base.Awake();
        storeModel = this.GetModel<StoreModel>();
        gameModel = this.GetModel<GameModel>();

    }
    protected override void Start()
    {
        base.Start();
        UpdateView();
    }

    [ListenEventType(TechnologyEvent.OnCurLevelUpdate)]
    [ListenEventType(StoreEvent.OnBuyGoods)]
    [ListenEventType(GameEvent.OnElementMaxLevelUpdate)]
    void UpdateView()
    {
        // QuickBuy from the BoxValue row for the max element level picks which element level this
        // button sells; the price, label and icon all use that level.
        var boxValue = this.GetConfig<GameConfig.BoxValue>(gameModel.MaxElementLevel);
        int quickBuyLevel = boxValue.QuickBuy;
        price.text = "$" + Extend.NumberToString(storeModel.GetGoodsByLevel(quickBuyLevel).currentPrice);
        level.text = "Lv." + quickBuyLevel;

        var data = this.GetConfig<GameConfig.ElemtValue>(quickBuyLevel);
        sncakImage.sprite = spriteAtlas.GetSprite(data.IconName);
    }

    public void OnClickBuy()
    {
        Dispatch(InputEvent.QuickBuy);
    }


    [ListenEventType("QuickBuyGuideEvent", -10)]
    void QuickBuyFail()
    {
        if (GuideView.currentGuide)
            return;

        UIPanel panel = UIManager.Instance?.ShowView(WindowType.Store, "StoreView") as UIPanel;
        var boxValue = this.GetConfig<GameConfig.BoxValue>(this.GetModel<GameModel>().MaxElementLevel);

        GameObject storeView = panel.GetPanel("StoreView");
        if (storeView)
        {
            // SendMessage calls SelectCurElement by name on the store panel's components and
            // passes the quick-buy level.
            storeView.SendMessage("SelectCurElement", boxValue.QuickBuy);
        }

    }
}
