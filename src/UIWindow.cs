/*
 * Base for every managed window, carrying its WindowType, close button, mask flag and sorting
 * order. Awake adds a ButtonAnimator to each button. Init, called by UIManager after Type is set,
 * hooks up the close button and registers events. Show and Close hand off to UIManager, which
 * calls OnShow, OnClose and SortLayer.
 */
using Dorrimex.Util;
using UnityEngine;
using UnityEngine.UI;

public class UIWindow : View
{
    public WindowType Type { get; set; }
    public Button close;
    public bool mask;
    public bool isShowTopBar = true;

    public int sortingOrder { get; set; }
    protected override void Awake()
    {
        base.Awake();
        var bs = GetComponentsInChildren<Button>(true);
        foreach (var b in bs)
        {
            b.gameObject.GetOrAddComponent<ButtonAnimator>();
        }
    }
    public virtual void Init()
    {
        if (close)
        {
            close.onClick.AddListener(Close);

            var id = close.gameObject.GetOrAddComponent<ViewIdentity>();
            id.Identity = new Identity() { type = typeof(WindowType).Name, value = Type.ToString(), localID = "closeBtn" };
        }
        RegisterEvent();
    }
    public void SortLayer()
    {
        var canvas = gameObject.GetOrAddComponent<Canvas>();
        canvas.overrideSorting = true;
        canvas.sortingLayerID = UIManager.Instance.UIRoot.sortingLayerID;
        canvas.additionalShaderChannels = UIManager.Instance.UIRoot.additionalShaderChannels;
        canvas.sortingOrder = sortingOrder;
        gameObject.GetOrAddComponent<GraphicRaycaster>();
        var canvases = GetComponentsInChildren<Canvas>(true);
        // Nested canvases step up by 10 from the window's order in hierarchy order, so a window at
        // 200 gives them 210, 220 and so on.
        int order = canvas.sortingOrder;
        foreach (var c in canvases)
        {
            if (c == canvas) continue;
            order += 10;
            c.overrideSorting = true;
            c.sortingOrder = order;
            c.sortingLayerID = canvas.sortingLayerID;
        }
        var effects = GetComponentsInChildren<EffectController>(true);
        foreach (var e in effects)
        {
            // Particle effects follow the window's sorting layer so they draw with its canvases.
            e.sortingLayer = canvas.sortingLayerID;
            e.SortOrder();
        }
    }

    public virtual void OnShow()
    {
    }

    public virtual void OnClose()
    {
    }
    public void Show()
    {
        UIManager.Instance.ShowView(this);
    }

    public virtual void Close()
    {
        UIManager.Instance.CloseView(this);
    }
}
