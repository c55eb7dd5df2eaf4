/*
 * Runs the per-frame loop and the input handlers for the merge board. Each Update spawns gift
 * boxes into GameModel's queue, moves queued elements onto empty table slots, ticks element timers
 * and advances the customer timer. Customer rate comes from the elements selling on shelves
 * (speedFactor) plus the speed buff (buffFactor). The handlers move, merge and sell elements and
 * add experience, keeping element state, slot contents and speedFactor in step through
 * TakeOffElement and UpdateCustomerSpeed. Init must run before Update because it caches the models
 * and config values the loop reads.
 */
using Dorrimex.Analysis;
using GameConfig;
using System;
using System.Linq;
using UnityEngine;

public class GameController : Controller
{
    GameModel gameModel;
    StateModel stateModel;
    TechnologyModel technologyModel;
    /// <summary>
    /// Number of element level configs; a merge is refused once an element reaches this level.
    /// </summary>
    int maxLevel;
    float timer;
    float speedFactor;
    float buffFactor;

    public GameController()
    {

    }

    public override void Init()
    {
        base.Init();
        this.gameModel = this.GetModel<GameModel>();
        this.stateModel = this.GetModel<StateModel>();
        this.technologyModel = this.GetModel<TechnologyModel>();
        // Only a game without loaded data gets the default table slots and shelves.
        if (!this.gameModel.isLoadData)
        {
            this.SetDefaultValue();
        }
        this.maxLevel = this.GetConfig<ElemtValueCfg>().configs.Count;
        // Starts half a second short of the spawn threshold so the first customer arrives almost
        // at once.
        this.timer = this.stateModel.basicData.DefaultCustomerSpeed - 0.5f;
        this.UpdateCustomerSpeed();
        this.UpdateCustomerTimeSpeed();
    }

    void SetDefaultValue()
    {
        var basicData = this.GetConfig<BasicDate>(1);
        //默认格子
        for (int i = 0; i < basicData.DefaultField; i++)
        {
            this.gameModel.AddTableSlot();
        }
        //默认架子
        for (int i = 0; i < basicData.DefaultShelf; i++)
        {
            this.gameModel.AddShelfSlot();
        }
    }

    public override void Update(float deltaTime)
    {
        this.UpdateBoxReward(deltaTime);
        this.UpdateTableSlot(deltaTime);
        this.UpdateElement(deltaTime);
        this.UpdateCustomer(deltaTime);
    }

    void UpdateBoxReward(float deltaTime)
    {
        this.stateModel.BoxTimer -= deltaTime;
        // With no free table slot the timer stays at or below zero, so the box is retried every
        // frame until a slot opens.
        if (this.stateModel.BoxTimer <= 0)
        {
            var slot = gameModel.FindEmptyTableSlot();
            if (slot != null)
            {
                this.stateModel.BoxTimer = this.stateModel.basicData.GetBoxSpacng;
                // Box level comes from the BoxValue config for the highest level reached, but is
                // at least 1.
                int boxLevel = Mathf.Max(1, this.GetConfig<BoxValue>(gameModel.MaxElementLevel).PaperBoxReward);
                Element element = new Element { Level = boxLevel, state = Element.State.Boxing, sourceType = Element.SourceType.Normal };
                // The box waits in the queue; UpdateTableSlot places one queued element per frame.
                this.gameModel.AddElementToQueue(element);
                AnalysisManager.Instance.Event("SnackOutput", "Type", "CustomerGift", "Level", element.Level, "DiamondUsed", 0);
            }
        }
    }
    void UpdateTableSlot(float deltaTime)
    {
        if (gameModel.queue.Count > 0)
        {
            var slot = gameModel.FindEmptyTableSlot();
            if (slot != null)
            {
                var element = gameModel.queue.Dequeue();
                this.gameModel.AddElementOnTable(element, slot);
            }
        }
    }

    private void UpdateElement(float deltaTime)
    {
        // Element timers only advance while the main window is showing.
        if (UIManager.CurrentWindowType != WindowType.Main)
        {
            return;
        }
        foreach (var item in this.gameModel.tableSlots)
        {
            Element element = item.element;
            if (element == null)
            {
                continue;
            }
            switch (element.state)
            {
                case Element.State.Idle:
                    element.Timer += deltaTime;
                    break;

                case Element.State.Selling:
                    break;

                // A boxed element counts down and opens into Idle at zero; clicking it opens it
                // early.
                case Element.State.Boxing:
                  
                    element.Timer -= deltaTime;
                    if (element.Timer <= 0)
                    {
                        element.state =  Element.State.Idle;
                    }
                    break;
            }
        }
    }
    void UpdateCustomer(float deltaTime)
    {
        // With nothing selling, speedFactor is zero and no customers arrive.
        if(this.speedFactor<=0)
        {
            return;
        }
        // With buffFactor 1, speedFactor 2 and DebugSpeed 1, a 0.1 s frame adds 0.3 to the timer.
        deltaTime *= this.buffFactor+this.speedFactor;
        this.timer += deltaTime*Mathf.Max(1,this.gameModel.DebugSpeed);
        if (this.timer >= this.stateModel.basicData.DefaultCustomerSpeed)
        {
            this.timer = 0;
            Dispatch(GameEvent.OnAddCustomer);
        }
    }    

    public void UpdateCustomerSpeed()
    {
        var sellingElements = gameModel.GetSellingElements();
        // Must be recalculated whenever an element goes on or off a shelf.
        speedFactor = sellingElements.Sum(a=>a.Vo.GuestReflash);
    }

    /// <summary>
    /// Recomputed on VIP changes, technology level updates and every buff event. It never falls
    /// below 1.
    /// </summary>
    [ListenEventType(GameStateEvent.OnVipChange)]
    [ListenEventType(TechnologyEvent.OnCurLevelUpdate)]
    [ListenAllEvent(typeof(BuffEvent))]
    public void UpdateCustomerTimeSpeed()
    {
        float value = this.GetModel<BuffModel>().GetValueByType(BuffModel.BuffType.SpeedMultiplied);
        this.buffFactor = Mathf.Max(1, value);
    }

    [ListenEventType(GameEvent.OnCustomerOut)]
    void OnCustomerOut(Customer customer)
    {
        var buffmodel = this.GetModel<BuffModel>();
        var earningsMultiplier = buffmodel.GetValueByType(BuffModel.BuffType.EarningsMultiplied);
        // The customer's cost is scaled by the earnings multiplier, and nothing is paid for a zero
        // or negative result.
        var cost = customer.cost * earningsMultiplier;
        if (cost > 0)
        {
            this.stateModel.AddMoney(cost);
            Dispatch(GameStateEvent.OnEarnMoney, cost);
        }
    }

    [ListenEventType(InputEvent.DeleteElement)]
    void DeleteElement(Element element)
    {
        // A selling element leaves its shelf first, so the shelf slot is cleared and customer
        // speed is recalculated.
        if (element.state == Element.State.Selling)
        {
            TakeOffElement(element);
        }
        TableSlot tableSlot = this.gameModel.FindTableSlotByElement(element);
        this.gameModel.RemoveElementOnTable(element);
        Dispatch(GameEvent.OnDeleteElement);

        double cost= this.stateModel.basicData.SaleElemt * element.Vo.sanckGold;
        this.stateModel.AddMoney(cost);
        Dispatch(GameStateEvent.OnEarnMoney, cost);
        AnalysisManager.Instance.Event("Delate", "Level", element.Level);
    }

    [ListenEventType(InputEvent.DropElementToTableSlot)]
    void DropElementToTableSlot(Element element, TableSlot tableSlot)
    {
        TableSlot oldSlot = this.gameModel.FindTableSlotByElement(element);
        // Ignores elements that are not on the table, and drops onto their own slot.
        if (oldSlot == null || oldSlot == tableSlot)
        {
            return;
        }
        // An empty target means a move, the same level means a merge into the target element, and
        // a different level means the two elements swap.
        if (tableSlot.element == null)
        {
            tableSlot.element = element;
            oldSlot.element = null;
        }
        else if (element.Level == tableSlot.element.Level)
        {
            MergeElement(element, tableSlot.element);
        }
        else
        {
            oldSlot.element = tableSlot.element;
            tableSlot.element = element;
            Dispatch(GameEvent.OnExchangeElement, oldSlot, tableSlot);
        }
    } 

    [ListenEventType(InputEvent.OnDragToFloor)]
    private void OnDragToFloor(Element element)
    {
        ShelfSlot emptySlot = this.GetModel<GameModel>().FindEmptyShelfSlot();
        if (emptySlot != null)
        {
            DropElementToShelf(element, emptySlot);
        }
    }

    void MergeElement(Element e1, Element e2)
    {
        if (e1 == e2 || e1.Level != e2.Level)
        {
            return;
        }
        if (e1.Level >= maxLevel)
        {
            Dispatch(GameEvent.ErrorMessage, ErrorMessageType.ElementMaxLevelLimit);
            return;
        }
        // Both elements go Idle and leave any shelf before e1 is removed and e2 levels up.
        // Experience uses e2's config from before the increase.
        TakeOffElement(e1);
        TakeOffElement(e2);
        AddExp(e2.Vo.ExpGet);
        e2.Level++;
        if (e2.Level == maxLevel)
        {
            this.gameModel.maxLvElementCount.Value++;
        }
        this.gameModel.RemoveElementOnTable(e1);

        Dispatch(GameEvent.OnElementMerged, e2);
        // A new record level pays SanckReward, read after the increase.
        if (e2.Level > this.gameModel.MaxElementLevel)
        {
            this.gameModel.MaxElementLevel = e2.Level;
            this.stateModel.AddMoney(e2.Vo.SanckReward);
            Dispatch(GameEvent.OnElementMaxLevelUpdate, this.gameModel.MaxElementLevel);
        }
        AnalysisManager.Instance.Event("Merge", "Level", e2.Level);
    }

    void AddExp(double value)
    {
        // No experience is gained once there is no next-level config.
        if (this.GetConfig<LevelValue>((int)stateModel.Level + 1) == null)
        {
            return;
        }
        // Allows at most one level-up per call. With threshold 100, Exp 90 and a gain of 25, the
        // total 115 raises the level and leaves Exp at 15. Reaching the last level pins Exp to
        // that level's threshold.
        var levelValue = this.GetConfig<LevelValue>((int)stateModel.Level);
       double targetExp = levelValue.exp;
        value += this.stateModel.Exp;
        if (value >= targetExp)
        {
            this.stateModel.Level.Value++;
            AnalysisManager.Instance.Event("Level", "Level", stateModel.Level.Value);
            if (this.GetConfig<LevelValue>((int)stateModel.Level + 1) == null)
            {
                this.stateModel.Exp.Value = this.GetConfig<LevelValue>((int)stateModel.Level).exp;
            }
            else
            {
                this.stateModel.Exp.Value = value - targetExp;
            }
        }
        else
        {
            this.stateModel.Exp.Value = value;
        }
    }

    [ListenEventType(InputEvent.DropElementToShelf)]
    void DropElementToShelf(Element element, ShelfSlot shelfSlot)
    {
        // An element already on a shelf is taken off first, which resets it to Idle, so it can
        // move to another shelf slot.
        if (this.gameModel.FindShelfSlotByElement(element) != null)
        {
            TakeOffElement(element);
        }
        // Only Idle elements are placed, so boxed elements cannot be shelved.
        if (!shelfSlot.isLock && shelfSlot.element == null && element.state == Element.State.Idle)
        {
            shelfSlot.element = element;
            element.state = Element.State.Selling;
            this.UpdateCustomerSpeed();
            Dispatch(GameEvent.OnShelfSlotUpdate, shelfSlot);
            if (element.Level <= 5)
            {
                AnalysisManager.Instance.Event("PutOnShelf", "Level", element.Level);
            }
        }
    }

    [ListenEventType(InputEvent.OnClickTableElement)]
    void OnClickTableElement(Element element)
    {
        switch (element.state)
        {
            case Element.State.Selling:
                TakeOffElement(element);
                break;

            case Element.State.Boxing:
                element.state = Element.State.Idle;
                break;
        }
    }

    void TakeOffElement(Element element)
    {
        // Customer speed is recalculated only if the element was actually on a shelf.
        bool needRefresh = false;
        element.state = Element.State.Idle;
        foreach (var shelf in this.gameModel.shelfes)
        {
            foreach (var slot in shelf.shelfSlots)
            {
                if (slot.element == element)
                {
                    needRefresh = true;
                    slot.element = null;
                    Dispatch(GameEvent.OnShelfSlotUpdate, slot);
                }
            }
        }
        if (needRefresh)
        {
            this.UpdateCustomerSpeed();
        }

    }

    [ListenEventType(InputEvent.AutoMerge)]
    void AutoMerge()
    {
        var pair = this.gameModel.FindCanMergeElement();
        if (pair == null)
        {
            Dispatch(GameEvent.ErrorMessage, ErrorMessageType.NoElementToMerge);
            return;
        }
        // The pair comes in slot order; pair[0] gets the merged result.
        this.MergeElement(pair[1], pair[0]);
        AnalysisManager.Instance.Event("AutoMerge", "Level", pair[0].Level);
    }
}
