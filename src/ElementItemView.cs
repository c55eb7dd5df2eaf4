/*
 * Drives one draggable element tile on the table. SetData binds it to an Element and subscribes to
 * that element's state and level triggers, and those triggers redraw the sprites, the level text
 * and the box visuals. Drag start and drag end from the DragableComponent toggle the back image, a
 * canvas and a drag effect, then dispatch input events that carry the element. OnElementBeginDrag
 * and OnElementEndDrag listen for those same events to show or hide this tile's warning marker.
 * Level-ups while idle play a cached merge tween, and leaving Boxing plays a cached box punch
 * tween.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.U2D;
using UnityEngine.UI;
using DG.Tweening;

public class ElementItemView : UIBehaviour, IPointerClickHandler
{
    public Element element { get; private set; }

    public Text levelText;
    public Text levelText2;
    public Image snacksImage;
    public Image backImage;
    public Image shadowImage;
    public Image leftAnim;
    public Image rightAnim;

    public Image boxImage;
    public Image boxShadowImage;

    public GameObject boxingObj;
    public GameObject dragItem;
    public GameObject warningObj;

    public Vector3 boxStartPos;
    public DragableComponent drag;

    public SpriteAtlas snacksAtlas;


    /// <summary>
    /// Spawned at drag start and despawned at drag end, but only if it still exists by then.
    /// </summary>
    GameObject dragEffect;

    /// <summary>
    /// Built on the first idle level-up with auto-kill off, so later merges restart the same
    /// sequence instead of building a new one.
    /// </summary>
    Sequence mergeSequence;

    /// <summary>
    /// Cached the same way as mergeSequence and restarted on each later box opening.
    /// </summary>
    Sequence openBoxSequence;

    protected override void Awake()
    {
        base.Awake();

        // These handlers are attached once in Awake and read the element field when they run, so
        // they keep working across SetData and Reset cycles.
        drag.onBeginDrag += () =>
        {
            backImage.gameObject.SetActive(true);
            AddCanvas(drag.gameObject, 1);
            dragEffect = BaseScriptConfig<EffectConfig>.Instance.DragElementEffect(drag.transform);
            Dispatch(InputEvent.OnBeginDrag, element);
        };

        drag.onEndDrag += () =>
        {
            // Snaps the dragged visual back to the tile center; where the element actually goes is
            // left to the handlers of the dispatched end-drag event.
            dragItem.transform.localPosition = Vector3.zero;
            RemoveCanvas(drag.gameObject);
            backImage.gameObject.SetActive(false);
            if (dragEffect)
            {
                dragEffect.GetComponent<EffectController>().DeSpawn();
            }
            Dispatch(InputEvent.OnEndDrag, element);
        };
    }

    protected override void Start()
    {
        base.Start();
        // Gives the whole tile a canvas with the same AddCanvas call and value that drag start
        // uses on the drag object.
        AddCanvas(gameObject, 1);
    }


    public void DeleteElement()
    {
        Dispatch(InputEvent.DeleteElement, element);
    }

    public void MoveToTableSlot(TableSlot slot)
    {
        Dispatch(InputEvent.DropElementToTableSlot, element, slot);
    }

    public void MoveToShelfSlot(ShelfSlot slot)
    {
        Dispatch(InputEvent.DropElementToShelf, element, slot);
    }


    public void SetData(Element data, TableSlot slot)
    {
        // Reset runs first so the previous element's trigger handlers are removed before new ones
        // are added; without it a reused tile would still react to its old element.
        Reset();

        element = data;

        element.stateTrigger.OnValueChange += OnStateChange;
        element.levelTrigger.OnValueChange += OnLevelChange;
        UpdateLevel();
        UpdateState();
    }

    /// <summary>
    /// Refreshes both level labels, the icon and shadow, and the back image from the bound
    /// element's current level, so element must already be set.
    /// </summary>
    void UpdateLevel()
    {
        BaseScriptConfig<TextConfig>.Instance.SetLevelText(levelText, element.Level);
        BaseScriptConfig<TextConfig>.Instance.SetLevelText(levelText2, element.Level);
        SpriteConfig.Instance.SetSprite(element, snacksImage, shadowImage);
        SpriteConfig.Instance.SetSprite(element, backImage);
    }

    /// <summary>
    /// Places the drag visual at the given world position and tweens it to this tile's center over
    /// 0.3 seconds.
    /// </summary>
    public void ShowExchangeAnim(Vector3 pos)
    {
        dragItem.transform.position = pos;
        dragItem.transform.DOLocalMove(Vector3.zero, 0.3f);
    }
    //被顶换走
    public void Reset()
    {
        // Only a bound element has handlers to remove; a fresh tile skips this step.
        if (element != null)
        {
            element.stateTrigger.OnValueChange -= OnStateChange;
            element.levelTrigger.OnValueChange -= OnLevelChange;
        }

        //重置一下动画
        if (mergeSequence != null && mergeSequence.IsPlaying())
        {
            mergeSequence.Complete();
        }

        // Shows the icon group again, because the merge tween hides it while the side copies are
        // moving.
        snacksImage.transform.parent.gameObject.SetActive(true);
        element = null;
        leftAnim.enabled = false;
        rightAnim.enabled = false;
    }

    /// <summary>
    /// While idle, a level-up hides the icon, slides left and right copies of the lower-level
    /// sprite apart by 80 units and back, then shows the new level with a merge effect, OnMerge and
    /// a bounce to 1.2 scale. In any other state the view updates at once.
    /// </summary>
    void OnLevelChange(int oldLevel, int newLevel)
    {
        if (element == null)
        {
            return;
        }

        if (element.state == Element.State.Idle)
        {
            // A level-up that arrives during the box-open tween finishes that tween and applies
            // the state right away, so the merge plays on the revealed element.
            if (openBoxSequence != null && openBoxSequence.IsPlaying())
            {
                openBoxSequence.Complete();
                UpdateState();
            }
            if (mergeSequence == null)
            {
                mergeSequence = DOTween.Sequence();
                mergeSequence.SetAutoKill(false);
                mergeSequence.AppendCallback(() =>
                {
                    // The level has already changed when this runs, so it looks up the level
                    // below; at level 3 the side copies show the level-2 icon.
                    var vo = this.GetConfig<GameConfig.ElemtValue>(element.Level - 1);
                    var sprite = snacksAtlas.GetSprite(vo.IconName);
                    leftAnim.sprite = sprite;
                    rightAnim.sprite = sprite;
                    leftAnim.enabled = true;
                    rightAnim.enabled = true;
                    snacksImage.transform.parent.gameObject.SetActive(false);
                });
                //动画表现3
                mergeSequence.Append(leftAnim.transform.DOLocalMoveX(-80, 0.2f).SetLoops(2, LoopType.Yoyo));
                // Join runs the right copy at the same time as the left one; SetLoops(2, Yoyo)
                // takes each copy out and back, 0.4 seconds in total.
                mergeSequence.Join(rightAnim.transform.DOLocalMoveX(80, 0.2f).SetLoops(2, LoopType.Yoyo));
                mergeSequence.AppendCallback(() =>
                {
                    leftAnim.enabled = false;
                    rightAnim.enabled = false;
                    UpdateLevel();
                    BaseScriptConfig<EffectConfig>.Instance.MergeEffect(transform);
                    Dispatch(ViewEvent.OnMerge, this);
                    snacksImage.transform.parent.gameObject.SetActive(true);
                    snacksImage.transform.parent.localScale = Vector3.one;

                    AudioManager.PlayClip(AudioManager.Clip.合成);
                });
                //动画表现4
                mergeSequence.Append(snacksImage.transform.parent.DOScale(1.2f, 0.2f).SetLoops(2, LoopType.Yoyo));
            }
            else
            {
                // Replays the cached sequence from the start; its callbacks read element when they
                // run, so they use the current level.
                mergeSequence.Restart(true);
            }
        }
        else
        {
            UpdateLevel();
        }
    }

    /// <summary>
    /// oldState is the previous state. Leaving Boxing plays the box punch once and then shows the
    /// element. Every other change updates the view directly.
    /// </summary>
    void OnStateChange(Element.State oldState, Element.State newState)
    {
        //动画表现5
        if (oldState == Element.State.Boxing)
        {
            // On first use this builds the sequence: it shows the box, hides the item, punches the
            // box sideways for 0.25 seconds, then calls UpdateState for the new state.
            if (openBoxSequence == null)
            {
                openBoxSequence = DOTween.Sequence();
                openBoxSequence.SetAutoKill(false);
                openBoxSequence.AppendCallback(() =>
                {
                    boxingObj.gameObject.SetActive(true);
                    dragItem.gameObject.SetActive(false);
                    backImage.gameObject.SetActive(false);
                    AudioManager.PlayClip(AudioManager.Clip.开箱子);
                });
                openBoxSequence.Append(boxingObj.transform.DOPunchPosition(new Vector3(50, 0, 0), 0.25f, 50, 1));
                openBoxSequence.AppendCallback(() =>
                {
                    UpdateState();
                });
            }
            else
            {
                openBoxSequence.Restart(true);
            }
        }
        else
        {
            UpdateState();
        }
    }

    /// <summary>
    /// Boxing shows the box sprites for the element's source type, with a sound and a birth effect.
    /// Any other state shows the item at the tile center and fades the icon to 0.5 alpha when Idle,
    /// or to full alpha otherwise. The warning marker is cleared on every refresh.
    /// </summary>
    void UpdateState()
    {
        if (element == null)
        {
            return;
        }

        if (warningObj)
        {
            warningObj.SetActive(false);
        }

        if (element.state == Element.State.Boxing)
        {
            SpriteConfig.Instance.SetBoxSprite(element, boxImage, boxShadowImage);
            boxingObj.gameObject.SetActive(true);
            dragItem.gameObject.SetActive(false);
            AudioManager.PlayClip(AudioManager.Clip.箱子出现);
            BaseScriptConfig<EffectConfig>.Instance.BoxBornEffect(transform);
        }
        else
        {
            dragItem.gameObject.SetActive(true);
            dragItem.transform.localPosition = Vector3.zero;
            boxingObj.gameObject.SetActive(false);
            if (element.state == Element.State.Idle)
            {
                snacksImage.CrossFadeAlpha(0.5f, 0.1f, false);
            }
            else
            {
                snacksImage.CrossFadeAlpha(1, 0.1f, false);
            }
        }
    }

    /// <summary>
    /// Sends the bound element, which is null before SetData or after Reset.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        Dispatch(InputEvent.OnClickTableElement, element);
    }


    /// <summary>
    /// Every tile receives the drag start. A tile other than the dragged one lights its marker when
    /// it is idle and has the same level; dragging a level-4 element lights every other idle
    /// level-4 tile.
    /// </summary>
    [ListenEventType(InputEvent.OnBeginDrag, 0)]
    void OnElementBeginDrag(Element draggedElement)
    {
        if(element != null && element != draggedElement)
        {
            //是否相同&&是否空闲
            if (draggedElement.Level == element.Level && element.state == Element.State.Idle)
            {
                if (warningObj)
                {
                    warningObj.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Clears the marker on every tile, whatever element ended its drag.
    /// </summary>
    [ListenEventType(InputEvent.OnEndDrag, 0)]
    void OnElementEndDrag(Element draggedElement)
    {
        if (warningObj)
        {
            warningObj.SetActive(false);
        }
    }
}
