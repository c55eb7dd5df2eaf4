/*
 * Runs the auto-merge guide once the highest element level reaches 2 and a merge is possible on
 * the main screen. Awake shows or hides both buttons based on the current max level, and a
 * level-update event arms a flag. Each window change or element-state update then calls
 * CheckTrigger, which looks for two idle table elements of equal level. On a match it disarms the
 * flag, reveals the buttons and plays the guide; when the guide ends, the listener deregisters.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class AutoMergeGuideTrigger : GuideTrigger
{
    public GameObject btn;
    public GameObject btn2;
    private bool reachedUnlockLevel;
    private int unlockLv = 2;

    protected override void Awake()
    {
        base.Awake();
        // Using >= here shows the buttons on load for any level at or past 2, independent of the
        // flag.
        if (GetModel<GameModel>().MaxElementLevel >= unlockLv)
        {
            btn2.gameObject.SetActive(true);
            btn.gameObject.SetActive(true);
        }
        else
        {
            btn2.gameObject.SetActive(false);
            btn.gameObject.SetActive(false);
        }
    }

    [ListenEventType(GameEvent.OnElementMaxLevelUpdate)]
    public void OnElementMaxLevelUpdate()
    {
        // Using == rather than >= means reachedUnlockLevel is only set by the update that lands
        // exactly on level 2.
        if (GetModel<GameModel>().MaxElementLevel == unlockLv)
        {
            reachedUnlockLevel = true;
        }
    }

    [ListenEventType(UIEvent.OnCurrentUIChange,100)]
    public bool OnOpenView(UIWindow window)
    {
        // Returns true only when CheckTrigger has just started the guide.
        return CheckTrigger();
    }

    [ListenEventType(GameEvent.OnElementStateUpdate)]
    void OnElementUpdate()
    {
        CheckTrigger();
    }

    private bool CheckTrigger()
    {
        if (reachedUnlockLevel && UIManager.CurrentWindow.Type == WindowType.Main)
        {
            var model = GetModel<GameModel>();

            // Only idle elements count, so elements busy with another state cannot form the pair.
            var list = model.tableElements.Values.Where(a => a.state == Element.State.Idle).ToList();
            if (list.Count == 0)
            {
                return false;
            }

            // Sorting by level puts equal levels side by side, so one pass over neighbours finds a
            // pair; for example, levels 3,1,3 sort to 1,3,3 and match at index 2.
            list.Sort((a, b) => a.Level.CompareTo(b.Level));
            var previous = list[0];
            for (int i = 1; i < list.Count; i++)
            {
                if (previous.Level == list[i].Level)
                {
                    // reachedUnlockLevel is cleared before Play so the guide can only start once.
                    reachedUnlockLevel = false;
                    btn.gameObject.SetActive(true);
                    btn2.gameObject.SetActive(true);
                    Play();
                    return true;
                }

                previous = list[i];
            }
        }

        return false;
    }

    protected override void OnGuideEnd()
    {
        base.OnGuideEnd();
        eventListener.DeRegister();
    }
}
