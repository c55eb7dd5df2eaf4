/*
 * Starts hidden. On each current-window change, it shows the bar only for windows with
 * isShowTopBar and draws it one sorting order above that window's canvas. Back hands off to
 * UIManager.
 */
using UnityEngine;

//顶部栏
public class TopBarView : GameBehaviour
{
    public Canvas canvas;
    public GameObject root;

    protected override void Awake()
    {
        base.Awake();
        root.SetActive(false);
    }

    [ListenEventType(UIEvent.OnCurrentUIChange, int.MaxValue)]
    public void UpdateState(UIWindow window)
    {
        if (canvas)
        {
            if (window.isShowTopBar)
            {
                root.SetActive(true);
                canvas.sortingOrder = window.GetComponent<Canvas>().sortingOrder+1;
            }
            else
            {
                root.SetActive(false);
            }
        }
    }
    public void Back()
    {
        UIManager.Instance.Back();
    }
}
