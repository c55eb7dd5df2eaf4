/*
 * A drop target that deletes dragged elements. Dropping an ElementItemView on it calls
 * DeleteElement, then plays a delete effect and a sound. Begin-drag and end-drag events set a
 * dragging flag. While the flag is set, Update sets the animator's "open" bool when the pointer is
 * over this rectangle and clears it otherwise. When no drag is active, the bool is kept cleared.
 */
using System.Collections.Generic;
using Dorrimex.UI;
using UnityEngine;
using UnityEngine.EventSystems;

public class DeleteSlotItem : GameBehaviour, IDropable
{
    public Animator animator;
    
    private RectTransform rectTransform;
    private bool isDragging;
    private Vector3[] corners = new Vector3[4];
    private List<RaycastResult> raycastResults = new List<RaycastResult>();

    protected override void Awake()
    {
        base.Awake();
        rectTransform = GetComponent<RectTransform>();
    }

    public bool OnDrop(GameObject obj, PointerEventData eventData)
    {
        var elementItem = obj.GetComponent<ElementItemView>();
        if (elementItem)
        {
            elementItem.DeleteElement();
            BaseScriptConfig<EffectConfig>.Instance.PlayEffect(EffectConfig.EffectAsset.DeleteElement, transform);
            AudioManager.PlayClip(AudioManager.Clip.垃圾桶);
        }

        // Returns false in every case, even after an element has been deleted.
        return false;
    }

    [ListenEventType(InputEvent.OnBeginDrag)]
    public void OnBeginDrag()
    {
        isDragging = true;
    }

    [ListenEventType(InputEvent.OnEndDrag)]
    public void OnEndDrag()
    {
        isDragging = false;
    }
    
    private void Update()
    {
        if (!animator)
            return;

        if (isDragging)
        {
            // The pointer data comes from DragableComponent's static field. While it is null, the
            // "open" bool keeps its last value.
            PointerEventData eventData = DragableComponent.currentEventData;
            if (eventData != null)
            {
                // pressEventCamera is passed so the screen point is mapped into the rectangle's
                // space correctly.
                if (RectTransformUtility.RectangleContainsScreenPoint(rectTransform, eventData.position, eventData.pressEventCamera))
                {
                    SetAnimValue(true);
                }
                else
                {
                    SetAnimValue(false);
                }
            }
        }
        else
        {
            SetAnimValue(false);
        }
    }
    
    private void SetAnimValue(bool value)
    {
        // Checking the current value first means the animator is only written when the value
        // changes. The open sound plays only on a change to true, not on every frame the pointer
        // stays over the target.
        if (animator && animator.GetBool("open") != value)
        {
            animator.SetBool("open", value);
            if(value)
                AudioManager.PlayClip(AudioManager.Clip.垃圾桶打开);
        }
    }
}
