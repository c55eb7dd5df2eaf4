/*
 * Actions for tutorial steps: place a level-2 boxed element on the table slot at position 1, add
 * buff 3, and reset the global customer speed to 1.
 */
using UnityEngine;

public class GuideActionScripts : GameBehaviour
{
    public void CreatElement()
    {
        var gameModel = this.GetModel<GameModel>();
        var tableslot = gameModel.GetTableSlotByPos(1);
        // The new element starts in the Boxing state rather than Idle.
        gameModel.AddElementOnTable(new Element { Level = 2, state = Element.State.Boxing }, tableslot);
    }

    public void GiveAutoMergeBuff()
    {
        var buffModel = this.GetModel<BuffModel>();
        buffModel.AddBuff(3);
    }

    public void ResetCustomSpeed()
    {
        CustomerActor.GlobalSpeed = 1;
    }
}
