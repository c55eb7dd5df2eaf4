/*
 * Daily sign-in window. A level update to level 3 or higher sets a pending flag while the model
 * still needs a sign-in, and the window then opens the next time the main window becomes current.
 * While enabled, it redraws all day slots whenever the signed count changes. The sign-in button
 * plays an effect over the slot being claimed and then asks the model to sign in. Closing is
 * refused until today's sign-in is done.
 */
using UnityEngine;

using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

public class SigninView: UIWindow
{
    public Transform items_root;
    public Text des_text;
    public Button signin_btn;
    public Button close_btn;

    private SigninItemView[] items;

    private bool isShow = false;

    protected override void Awake()
    {
        base.Awake();
        // Slots are taken in hierarchy order, and that order decides which day each slot shows in
        // UpdateView.
        items = items_root.GetComponentsInChildren<SigninItemView>();
        signin_btn.onClick.AddListener(OnClickBtn);
    }
    
    [ListenEventType(GameStateEvent.OnLevelUpdate, -11)]
    public void OnLevelUp(int level)
    {
        // This only arms a flag; the window opens later, in OnOpenView.
        if (level >= 3 && GetModel<SigninModel>().NeedSignin)
        {
            isShow = true;
        }
    }

    [ListenEventType(UIEvent.OnCurrentUIChange, 50)]
    bool OnOpenView(UIWindow window)
    {
        // The flag is cleared before Show, so the window opens only once for each time it is
        // armed.
        if (window.Type == WindowType.Main && isShow)
        {
            isShow = false;
            Show();
            return true;
        }
        return false;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // This subscription is paired with the removal in OnDisable, so a hidden window gets no
        // redraws and handlers do not pile up.
        GetModel<SigninModel>().SignedCount.OnValueChange += SignedCount_OnValueChange;

        UpdateView();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        GetModel<SigninModel>().SignedCount.OnValueChange -= SignedCount_OnValueChange;
    }

    private void SignedCount_OnValueChange(int arg1, int arg2)
    {
        UpdateView();
    }

    void OnClickBtn()
    {
        var effectObj = EffectConfig.Instance.PlayEffect(EffectConfig.EffectAsset.SigninEffect, transform);
        // SignedCount is read before Signin() changes it: with 2 days signed, items[2] is the Day
        // 3 slot being claimed now.
        var id = GetModel<SigninModel>().SignedCount;
        effectObj.transform.position = items[id].transform.position;

        GetModel<SigninModel>().Signin();
    }

    public void UpdateView()
    {
        for (int i = 0; i < items.Length; i++)
        {
            var item = items[i];
            // Slot i shows day i + 1, because SigninItemView expects 1-based ids.
            item.SetData(i + 1);
        }

        if (GetModel<SigninModel>().IsSigned)
        {
            signin_btn.gameObject.SetActive(false);
            des_text.gameObject.SetActive(true);
            close_btn.gameObject.SetActive(true);
        }
        else
        {
            close_btn.gameObject.SetActive(false);
            signin_btn.gameObject.SetActive(true);
            des_text.gameObject.SetActive(false);
        }
    }

    public override void Close()
    {
        // While today's sign-in is pending, Close does nothing, so the player has to sign in
        // first.
        if (!GetModel<SigninModel>().IsSigned)
        {
            return;
        }
        base.Close();
    }
}
