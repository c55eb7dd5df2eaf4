/*
 * Idle hint. When no guide is running, it counts down checkTime seconds and then checks once a
 * second. It first animates a drag finger between two mergeable table elements; failing that, it
 * drags the highest-level idle table element toward an empty shelf slot. Any UI or input event
 * hides the hints and restarts the full countdown.
 */
using Dorrimex.Event;
using Dorrimex.Util;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class FingerReminder : GameBehaviour
{
    public Image fingerImage;
    public Image clickFinger;
    public float checkTime = 20f;

    public ShelItemController shelItemController;
    public TableSlotItemController tableSlotItemController;

    public Vector3 clickOffset;

    private GameModel gameModel;
    private DragFingerAnimator fingerAnimator;
    private CustomerActor actor;
    private float timer;

    protected override void Awake()
    {
        base.Awake();
        gameModel = this.GetModel<GameModel>();
        fingerImage.gameObject.SetActive(false);
        fingerAnimator = gameObject.AddComponent<DragFingerAnimator>();
        fingerAnimator.fingerImage = fingerImage;
    }

    protected override void Start()
    {
        base.Start();
        timer = checkTime;
    }

    private void Update()
    {
        if (GuideView.IsGuiding)
            return;
        // After expiry the timer only gains 1 second per check. With checkTime 20, the first hint
        // comes at about 20 s and later checks about every second.
        timer -= Time.deltaTime;
        if (timer < 0)
        {
            timer += 1;
            if (!CheckMerge())
                CheckPutOn();
        }

        // Runs every frame, even before the countdown expires, to keep the click finger over the
        // tracked customer.
        if (actor)
            clickFinger.transform.position = actor.transform.position + clickOffset;
    }

    private bool CheckMerge()
    {
        // Returning true while an animation plays also keeps CheckPutOn from starting a second
        // one.
        if (fingerAnimator.IsPlaying)
            return true;
        var gamemodel = this.GetModel<GameModel>();
        Element[] elements = gameModel.FindCanMergeElement();
        if (elements == null)
            return false;
        // The finger drags from the second element's slot onto the first element's slot.
        var startTrans = tableSlotItemController.FindTableSlotByElement(elements[1]).transform;
        var endTrans = tableSlotItemController.FindTableSlotByElement(elements[0]).transform;
        fingerAnimator.start = startTrans;
        fingerAnimator.end = endTrans;
        fingerAnimator.Play();
        return true;
    }

    private bool CheckPutOn()
    {
        if (fingerAnimator.IsPlaying)
            return true;
        var emptyslot = shelItemController.FindEmptyShelfSlot();
        if (!emptyslot)
            return false;
        var endpos = emptyslot.transform.position;
        // Only Idle elements count, ordered from highest to lowest Level, so First picks a
        // highest-level one.
        var idleElements = gameModel.tableElements.Values.Where(e => e.state == Element.State.Idle).OrderByDescending(e => e.Level);
        if (idleElements.Count() <= 0)
            return false;
        var element = idleElements.First();
        if (element == null)
            return false;
        var tableslot = tableSlotItemController.FindTableSlotByElement(element);
        fingerAnimator.start = tableslot.transform;
        fingerAnimator.end = emptyslot.transform;
        fingerAnimator.Play();
        return true;
    }

    private bool FindActor()
    {
        // Returns false when a customer is already tracked, the table has no empty slot, or no
        // actors exist. Otherwise it tracks the newest actor and clears it when that actor
        // despawns.
        if (actor != null)
            return false;
        var ts = this.GetModel<GameModel>().FindEmptyTableSlot();
        if (ts == null)
            return false;
        var actors = ActorFactory.Instance.Actors;
        if (actors.Count == 0)
            return false;
        actor = actors[actors.Count - 1];
        clickFinger.gameObject.SetActive(true);
        actor.onDespawn = () =>
        {
            actor = null;
        };
        return true;
    }

    /// <summary>
    /// Any UIEvent or InputEvent resets the countdown, stops the drag finger and hides the click
    /// finger.
    /// </summary>
    [ListenAllEvent(typeof(UIEvent))]
    [ListenAllEvent(typeof(InputEvent))]
    private void StopFingerAnim()
    {
        timer = checkTime;
        fingerAnimator.Stop();
        actor = null;
        clickFinger.gameObject.SetActive(false);
    }
}
