using System;
using UnityEngine;

/// <summary>
/// A list whose rows are all children of content; the viewCount rows from the current index are
/// the visible window.
/// </summary>
public class ScrollLoop : View
{
    public Transform content;
    public int viewCount = 5;

    private int count;
    private int index;

    /// <summary>
    /// Fills the rows through setter as UpdateGrid does: rows are reused in order, missing ones spawned.
    /// </summary>
    public void InitChilds(int count, GameObject prefab, Action<int, GameObject> setter)
    {
        this.count = count;
        UpdateGrid(content, prefab, count, setter);
    }

    /// <summary>
    /// Scrolls the window to start at row i; it stops at the end, so the last rows fill it.
    /// </summary>
    public void SetIndex(int i)
    {
        index = Mathf.Max(0, Mathf.Min(i, count - viewCount));
    }

    public bool IsInner(int i)
    {
        return i >= index && i < index + viewCount;
    }
}
