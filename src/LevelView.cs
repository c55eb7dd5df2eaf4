/*
 * Writes the player level into the label through TextConfig's level formatter, once on Awake and
 * again on every level update event.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelView : GameBehaviour
{
    public Text text;
    StateModel stateModel;

    protected override void Awake()
    {
        base.Awake();
        stateModel = this.GetModel<StateModel>();
        OnLevelUpdate();
    }

    [ListenEventType(GameStateEvent.OnLevelUpdate)]
    void OnLevelUpdate()
    {
        BaseScriptConfig<TextConfig>.Instance.SetLevelText(text, (int)stateModel.Level);
    }
}
