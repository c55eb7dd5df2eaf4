/*
 * Invisible graphic whose raycast filter accepts every point except those inside registered
 * RectTransforms, letting input there reach what lies beneath. While a drag is in progress, every
 * point is accepted. It draws no mesh. Instance is set in Awake so other scripts can register and
 * remove masks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuideMask : MaskableGraphic,ICanvasRaycastFilter
{
    public static GuideMask Instance;
    private HashSet<RectTransform> masks = new HashSet<RectTransform>();

    protected override void Awake()
    {
        Instance = this;
    }

    public void AddMask(RectTransform rect)
    {
        // The HashSet already ignores duplicates, so registering the same rect twice leaves one
        // entry.
        if (!masks.Contains(rect))
        {
            masks.Add(rect);
        }
    }
    public void RemoveMask(RectTransform rect)
    {
        if (masks.Contains(rect))
        {
            masks.Remove(rect);
        }
    }
    
    public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        if (DragableComponent.currentEventData != null)
        {
            return true;
        }
        foreach (var mask in masks)
        {
            if (RectTransformUtility.RectangleContainsScreenPoint(mask, screenPoint,
                eventCamera))
            {
                return false;
            }
        }
        return true;
    }

    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        toFill.Clear();
    }
}
