/*
 * Keeps every window under one UI root and a stack that orders the open ones. Awake creates one
 * hidden instance per configured window and wires the shared mask to close the current window.
 * Start opens Main and then, depending on model state, Signin and OffLineReward. ShowView finds a
 * window by type, pushes it, opening Main first if the stack is empty, and makes it current;
 * CloseView removes it and promotes the new top. Each push or promotion renumbers sorting orders
 * so that stack position sets draw order, and it dispatches UI events for listeners.
 */
using Dorrimex.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : GameBehaviour
{
    public static UIManager Instance;
    public Image mask;
    /// <summary>
    /// Open windows, with the last one topmost. Main can only be first, because PushWindow ignores
    /// Main once anything is stacked and CloseView never removes it.
    /// </summary>
    List<UIWindow> stack = new List<UIWindow>();
    List<UIWindow> windows = new List<UIWindow>();
    public Canvas UIRoot;
    public static WindowType CurrentWindowType { get; set; }
    public static UIWindow CurrentWindow { get; set; }

    protected override void Awake()
    {
        base.Awake();
        Instance = this;

        UIEventListener.Get(mask.gameObject).onClick = (g, d) =>
        {
            CurrentWindow.Close();
        };
        CreateAllWindows();
    }
    protected override void Start()
    {
        base.Start();
        ShowView(WindowType.Main);
        // Signin opens only when it is needed and the player level is at least 3. It and
        // OffLineReward stack above Main, so OffLineReward ends up on top if both open.
        if (this.GetModel<SigninModel>().NeedSignin && (int)this.GetModel<StateModel>().Level >= 3)
            ShowView(WindowType.Signin);
        if (this.GetModel<StateModel>().OffLineReward > 0)
            ShowView(WindowType.OffLineReward);
    }
    void CreateAllWindows()
    {
        foreach (var w in BaseScriptConfig<UIConfig>.Instance.uiWindows)
        {
            if (w.Key == WindowType.None || w.Value == null)
                continue;
            var go = Instantiate(w.Value.gameObject, UIRoot.transform);
            go.SetActive(false);
            var win = go.GetComponent<UIWindow>();
            // Type must be set before Init, because UIWindow.Init writes it into the close
            // button's identity.
            win.Type = w.Key;
            win.Init();
            windows.Add(win);
        }
    }
    void InitAllView()
    {
        var ws = UIRoot.GetComponentsInChildren<UIWindow>(true);
        foreach (var w in ws)
        {
            windows.Add(w);
            w.gameObject.SetActive(false);
            w.Init();
        }
    }
    public UIWindow ShowView(WindowType type, string child = null)
    {
        foreach (var w in windows)
        {
            // The first window of that type wins; a type with no created window, such as None,
            // returns null.
            if (w.Type != type) continue;
            ShowView(w, child);
            return w;
        }
        return null;
    }
    public void ShowView(UIWindow window, string child = null)
    {
        // Reopening the current window does nothing, so a child name passed for it is ignored as
        // well.
        if (window == CurrentWindow)
            return;
        PushWindow(window);
        // For a panel given a child name, the child tab is selected in place of dispatching
        // OnOpenUI and logging the generic analytics event; UIPanel.SetChildPanel logs its own
        // event.
        if (window is UIPanel && !string.IsNullOrEmpty(child))
        {
            var panel = window as UIPanel;
            panel.SetChildPanel(child);
            return;
        }
        this.Dispatch(UIEvent.OnOpenUI, window);
        Dorrimex.Analysis.AnalysisManager.Instance.Event("UI_Interview", "Type", window.name);
    }
    void PushWindow(UIWindow window)
    {
        if (stack.Count > 0 && window.Type == WindowType.Main)
            return;
        // The first non-Main window pulls Main in beneath it: this recursive ShowView pushes Main
        // onto the empty stack before this window is added.
        if (stack.Count == 0 && window.Type != WindowType.Main)
            ShowView(WindowType.Main);

        // Showing a window that is already stacked moves it to the top instead of adding a
        // duplicate.
        if (stack.Contains(window))
            stack.Remove(window);
        stack.Add(window);
        SetCurrentWin(window);
    }
    void SetCurrentWin(UIWindow window)
    {
        if (window == CurrentWindow) return;
        Log("Open View :" + window.name);
        window.transform.SetAsLastSibling();
        // A masked window gets the shared mask as its own first child, so the mask draws behind
        // that window's content. Otherwise the mask is disabled and parked under the manager.
        if (window.mask)
        {
            mask.enabled = true;
            mask.transform.SetParent(window.transform);
            mask.transform.SetAsFirstSibling();
        }
        else
        {
            mask.enabled = false;
            mask.transform.SetParent(transform);
            mask.transform.SetAsFirstSibling();
        }
        window.OnShow();
        // CurrentWindow is assigned after OnShow, so OnShow still sees the previous window as
        // current.
        CurrentWindowType = window.Type;
        CurrentWindow = window;
        window.gameObject.SetActive(true);
        SortWindowLayer();
        this.Dispatch(UIEvent.OnCurrentUIChange, window);
    }
    public void SortWindowLayer()
    {
        int order = 1;
        foreach (UIWindow u in stack)
        {
            // With UIRoot at order 0, a stack of Main, Store and Setting gets 100, 200 and 300. A
            // window whose value is unchanged skips SortLayer.
            int value = order * 100 + UIRoot.sortingOrder;
            if (u.sortingOrder != value)
            {
                u.sortingOrder = order * 100 + UIRoot.sortingOrder;
                u.SortLayer();
            }
            order++;
        }
    }
    public void CloseView(UIWindow window)
    {
        if (window == null || window.Type == WindowType.Main)
            return;
        if (stack.Contains(window))
        {
            window.OnClose();
            stack.Remove(window);
            window.gameObject.SetActive(false);
            this.Dispatch(UIEvent.OnCloseUI, window);

            // Closing a window below the top only removes it, while closing the current one
            // promotes the new top. Because Main stays at the bottom, the stack does not empty.
            if (window == CurrentWindow && stack.Count > 0)
            {
                SetCurrentWin(stack[stack.Count - 1]);
            }
        }
    }
    public void Back()
    {
        CloseView(CurrentWindow);
    }
}
