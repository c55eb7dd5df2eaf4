/*
 * Shows one shelf, placed by the id of its parent AvatarItem. If GameModel has a shelf at that
 * position, its slots are passed in order to the child ShelfSlotItems. Otherwise the board is
 * hidden, the obstacle is shown, and a label gives the level at which this shelf would unlock.
 * UpdateView runs again on OnAddShelfSlot.
 */
using UnityEngine;
using TMPro;

public class ShelfItemView : GameBehaviour
{
    public GameObject board;
    public GameObject obstacle;
    public TextMeshPro unlockLab;

    [HideInInspector]
    public ShelfSlotItem[] slotItems;
    public int Pos { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        slotItems = GetComponentsInChildren<ShelfSlotItem>();
    }

    protected override void Start()
    {
        base.Start();
        // Pos is only known from Start onward, and the first UpdateView comes right after it is
        // set.
        Pos = transform.parent.GetComponent<AvatarItem>().id;
        UpdateView();
    }

    void UpdateUnlockLv()
    {
        int total = 0;

        var shelves = this.GetModel<GameModel>().shelfes;

        foreach (var shelf in shelves)
        {
            foreach (var slot in shelf.shelfSlots)
            {
                if (slot.isLock == false)
                {
                    total++;
                }
            }
        }

        // Number of unlocked slots needed to reach this shelf, 2*Pos+1: Pos 0 needs 1 and Pos 2
        // needs 5.
        int max = (Pos + 1) * 2 - 1;

        // Adds each later level's ShelfField to the slots already unlocked and shows the first
        // level whose running total reaches max. With 3 unlocked, max 5, and the next two levels
        // adding 1 each, the second of those levels is shown. If no level reaches max, the label
        // reads V.I.P.
        for (int i = (int)this.GetModel<StateModel>().Level + 1; i <= this.GetConfig<GameConfig.LevelValueCfg>().configs.Count; i++)
        {
            var config = this.GetConfig<GameConfig.LevelValue>(i);
            if(config.ShelfField > 0)
            {
                total += config.ShelfField;
                //lv剩余格子数 > 最大货架格子数
                if(total >= max)
                {
                    unlockLab.text = BaseScriptConfig<TextConfig>.Instance.GetLevelString(i);
                    return;
                }
            }
        }
        unlockLab.text = "V.I.P";
    }

    [ListenEventType(GameEvent.OnAddShelfSlot, 0)]
    public void UpdateView()
    {
        var shelf = this.GetModel<GameModel>().GetShelfByPos(Pos);
        bool isLock = shelf == null;

        if (isLock)
        {
            UpdateUnlockLv();
        }
        else
        {
            for (int i = 0; i < slotItems.Length; i++)
            {
                // Stops at the shorter of the two lists; slot items past the model's slot count
                // are left as they were.
                if (i >= shelf.shelfSlots.Count)
                    break;
                var shelfslot = shelf.shelfSlots[i];
                var slotItem = slotItems[i];
                slotItem.SetData(shelfslot);
            }
        }

        board.gameObject.SetActive(!isLock);
        obstacle.gameObject.SetActive(isLock);
    }
}
