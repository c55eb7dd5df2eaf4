/*
 * A button that opens a configured window through UIManager, passing arg as the child panel name.
 * Awake adds the Button if it is missing and caches two models.
 */
using Dorrimex.Util;
using UnityEngine;
using UnityEngine.UI;

public class WindowOpenBtn : View
{
    public WindowType type;
    private GameModel gameModel;
    private StateModel stateModel;
    public string arg = string.Empty;
    protected override void Awake()
    {
        base.Awake();
        gameModel = this.GetModel<GameModel>();
        stateModel = this.GetModel<StateModel>();
        gameObject.GetOrAddComponent<Button>().onClick.AddListener(() =>
        {
            UIManager.Instance.ShowView(type, arg);
        });
    }
}
