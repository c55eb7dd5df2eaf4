/*
 * VIP screen: the buy button is visible only while the player is not VIP. The view refreshes on
 * enable and on OnVipChange, and a click dispatches BuyVip.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 会员界面
/// </summary>
public class MemberView : View
{
    public Button button;

    protected override void OnEnable()
    {
        base.OnEnable();
        UpdateView();
    }

    [ListenEvent(GameStateEvent.OnVipChange)]
    public void UpdateView()
    {
        button.gameObject.SetActive(!GetModel<StateModel>().Vip);
        // The clip plays on every refresh, including a VIP change that arrives while the screen is
        // open.
        AudioManager.PlayClip(AudioManager.Clip.会员界面);
    }

    public void OnClick()
    {
        Dispatch(InputEvent.BuyVip);
    }
}
