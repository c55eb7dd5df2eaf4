/*
 * Acts as the main UI window. On Awake it registers events for every UIBehaviour beneath it,
 * including inactive ones. At start and on every buff event, it plays the Charm track while any
 * speed-multiplied buff exists and the Normal track otherwise.
 */
using UnityEngine;

public class MainView : UIWindow
{
    GameModel gameModel;
    StateModel stateModel;
    protected override void Awake()
    {
        base.Awake();
        gameModel = this.GetModel<GameModel>();
        stateModel = this.GetModel<StateModel>();

        var views = GetComponentsInChildren<UIBehaviour>(true);
        foreach (var item in views)
        {
            item.RegisterEvent();
        }
    }
    protected override void Start()
    {
        base.Start();
        PlayBgm();
    }

    [ListenAllEvent(typeof(BuffEvent))]
    void PlayBgm()
    {
        var speedMultiplied = this.GetModel<BuffModel>().GetBuffsByType(BuffModel.BuffType.SpeedMultiplied);
        if (speedMultiplied.Count > 0)
        {
            AudioManager.PlayBGM(AudioManager.BGM.Charm);
        }
        else
        {
            AudioManager.PlayBGM(AudioManager.BGM.Normal);
        }
    }
}
