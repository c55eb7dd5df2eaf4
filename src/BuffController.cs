/*
 * Counts down every active buff each frame and removes, through BuffModel, the buffs whose timer
 * has run out.
 */
using System.Collections.Generic;

public class BuffController : Controller
{
    BuffModel buffModel;
    /// <summary>
    /// Reused buffer of expired buffs. Removal waits until after the loop because RemoveBuff
    /// deletes from the dictionary being enumerated.
    /// </summary>
    List<BuffData> removeList = new List<BuffData>();

    public BuffController()
    {
    }

    public override void Init()
    {
        base.Init();
        this.buffModel = this.GetModel<BuffModel>();
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);

        foreach (var pair in this.buffModel.buffs)
        {
            pair.Value.timer -= deltaTime;
            if (pair.Value.timer <= 0)
            {
                removeList.Add(pair.Value);
            }
        }
        if (removeList.Count > 0)
        {
            foreach (var data in removeList)
            {
                this.buffModel.RemoveBuff(data.id);
            }
            removeList.Clear();
        }
    }
}
