/*
 * Event keys, identity keys and category enums shared across the game, plus small interfaces for
 * event listening and for drop and despawn callbacks. Enums marked EventTag name events;
 * UIManager, for example, dispatches UIEvent members with the affected UIWindow as argument.
 * WindowType and CustomIdentity are marked IdentityType, and UIWindow stores WindowType member
 * names as text in close-button identities. Some enums pin explicit values, so the order of
 * members matters in RewardType, WindowType and TechnologyType.
 */
using UnityEngine;
public interface IEventDispatcher
{
    /// <summary>
    /// Both the event key and the handler are plain objects, so any enum member from these lists
    /// can serve as the key.
    /// </summary>
    void AddListener(object type, object handler);
}

[EventTag]
public enum ApplicationEvent
{
    OnApplicationPause,
    OnApplicationQuit,
    OnGameStart,
}

public enum AvatarType
{
    Shelf,
    Table,
    Floor,
    Carpet,
    Item,
}

[EventTag]
public enum BuffEvent
{
    OnAddBuff,
    OnBuffUpdate,
    OnRemoveBuff,
}
[IdentityType]
public enum CustomIdentity
{
    QuickBuyBtn,
    TableSlot,
    ShelfSlot,
    BackBtn,
    SnackBtn,
    BuySnackBtn,
    AutoMergeBtn,
    CharmBtn,
    RankBtn,
    BoostsBtn,
    LotteryBtn
}

public enum ErrorMessageType
{
    NoEnoughMoney,
    NoEnoughDiamond,
    NoEnoughDrawTimes,
    NoTableSlot,
    NoElementToMerge,
    ElementMaxLevelLimit
}
[EventTag]
public enum GameEvent
{
    OnAddShelfSlot,
    OnAddTableSlot,
    OnAddElement,
    OnAddCustomer,
    OnElementStateUpdate,
    OnExchangeElement,
    OnElementMerged,
    /// <summary>
    /// UnlockElementView.OnLevelChange is bound to this member through ListenEventType, so raising
    /// it opens that window.
    /// </summary>
    OnElementMaxLevelUpdate,
    OnShelfSlotUpdate,
    OnRemoveElement,
    OnCustomerOut,
    ErrorMessage,
    OnDeleteElement,
}
[EventTag]
public enum GameStateEvent
{
    OnDiamondUpdate,
    OnMoneyUpdate,    
    OnEarnMoney,
    OnExpUpdate,
    OnLevelUpdate,
    OnGetLevelReward,
    OnOffLineReward,
    OnVipChange,
}
public interface IDespawnHandler
{
    void OnDespawn();
}

public interface IDropable
{
    bool OnDrop(GameObject obj,UnityEngine.EventSystems.PointerEventData eventData);
}
[EventTag]
public enum InputEvent
{
    DropElementToTableSlot,
    DropElementToShelf,
    OnClickTableElement,
    DeleteElement,
    OnBeginDrag,
    OnEndDrag,
    BuyElement,
    BuyTechnology,
    QuickBuy,
    DrawLottery,
    ConfirmReward,
    BuyCharm,
    BuyGoods,
    BuyBoosts,
    BuyVip,
    UpgradeElement,
    AutoMerge,
    ConfirmOfflineReward,
    OnDragToFloor,
    GetVipDailyReward,

    StartGuide,
    StopGuide,
    AddBoxSpeed,

}
public enum OffLineRewardType
{
    Normal,
    Diamond,
    FreeVideo
}

public enum RewardEvent
{
    OnAddReward,
    OnGetLottery,
    OnHandleReward,
    OnGetOffLineReward,
    OnVipDailyReward,
    OnOpenLevelReward,

}
public enum RewardType
{
    /// <summary>
    /// EarningBuff through CriticalHit take 0 to 5 implicitly, so Element's pinned 6 follows on
    /// with no gap or overlap.
    /// </summary>
    EarningBuff,
    SpeedBuff,    
    Box,
    Dimond,
    Technology,
    CriticalHit,
    /// <summary>
    /// Element is pinned to 6, and the members after it take 7 (Glod) to 10 (Avatar). Inserting a
    /// member shifts every value after it.
    /// </summary>
    Element = 6,
    Glod,
    TableSlot,
    ShelfSlot,
    Avatar,
}
public enum SigninRewardType
{
    Boots,
    Diamond,
    Box
}

public enum StoreEvent
{
    OnBuyGoods,
    OnCrit,
    OnUpgrade,
}
[EventTag]
public enum TechnologyEvent
{
    OnCurLevelUpdate,
}

public enum TechnologyType
{
    Earnings = 1,
    Discount = 2        
}

/// <summary>
/// UIManager dispatches OnOpenUI, OnCurrentUIChange and OnCloseUI with the UIWindow involved as the
/// argument.
/// </summary>
public enum UIEvent
{
    OnOpenUI,
    OnCurrentUIChange,
    OnCloseUI,
}

public enum UnLockViewType
{
    None,
    LotteryView,
    BoostsView,
    RankView,
}

public enum ViewEvent
{
    OnMerge,
    OnNewUIOpen,
}
[IdentityType]
public enum WindowType
{
    /// <summary>
    /// CreateAllWindows skips None. The member names also serve as the close-button identity value.
    /// </summary>
    None,
    Main,
    Store,
    
    /// <summary>
    /// OffLineReward is pinned to 4, so no member takes 3, and the members after it count on from 5
    /// (RewardConfirm) to 19 (LevelUp).
    /// </summary>
    OffLineReward = 4,
    RewardConfirm,
    FreeUpgrade,
    Setting,
    Charm,
    Shop,
    Menu,
    ElementConfirm,
    
    AutoMerge,
    Rank,
    DIY_Shop,
    Signin,
    BoxEvent,
    EarningEvent,
    UnLockElement,
    LevelUp,
}
