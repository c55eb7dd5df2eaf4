/*
 * Opens menu children by player level: child 0 at UnlockSpin and child 1 at UnlockTimeMechine,
 * while every other index is always open.
 */
using UnityEngine;

public class MenuView : UIPanel
{
    /// <summary>
    /// 第0个子物体解锁等级
    /// 第1个子物体解锁等级
    /// 第2个子物体解锁等级
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    protected override bool IsChildOpen(int index)
    {
        var state = GetModel<StateModel>();
        if (index == 0)
        {
            // Reaching the exact unlock level counts as unlocked.
            return state.Level >= state.basicData.UnlockSpin;
        }
        else if (index == 1)
        {
            return state.Level >= state.basicData.UnlockTimeMechine;
        }
        else
        {
            return true;
        }


    }
}
