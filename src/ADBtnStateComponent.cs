/*
 * Shows one of several ad buttons, chosen by whether a guide is running and whether a rewarded
 * video is ready, and forwards clicks with the state of the clicked button. While the component is
 * enabled, RefreshStatus recomputes the choice whenever ADManager reports a video loaded, rewarded
 * or closed. Callers may also call RefreshStatus directly, and may supply IsVideoReady to replace
 * the ADManager check.
 */
using Dorrimex.AD;
using RotaryHeart.Lib.SerializableDictionary;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ADBtnStateComponent : MonoBehaviour
{
    public enum BtnState
    {
        Guide,
        Ready,
        NoAD
    }

    [System.Serializable]
    public class EffectAssetDic : SerializableDictionaryBase<BtnState, Button> { }
    public string eventName;
    public EffectAssetDic buttons;
    void Awake()
    {
        foreach (var btn in buttons)
        {
            // Each iteration captures its own btn, so a click reports that button's key.
            // onClickBtn is read at click time, so it can be assigned after Awake.
            btn.Value.onClick.AddListener(() =>
            {
                onClickBtn?.Invoke(btn.Key);
            });
        }
    }

    public void OnEnable()
    {
        ListenerEvent(true);
    }

    public void OnDisable()
    {
        ListenerEvent(false);
    }


    void ListenerEvent(bool value)
    {
        // With no ADManager at enable time nothing is subscribed, and the buttons change only when
        // RefreshStatus is called from outside.
        if (ADManager.Instance != null)
        {
            if (value)

            {
                ADManager.Instance.OnRewardVideoLoaded += OnStateChange;
                ADManager.Instance.OnRewardVideo += OnRewardVideo;
                ADManager.Instance.OnRewardVideoClosed += OnStateChange;
            }
            else
            {
                ADManager.Instance.OnRewardVideoLoaded -= OnStateChange;
                ADManager.Instance.OnRewardVideo -= OnRewardVideo;
                ADManager.Instance.OnRewardVideoClosed -= OnStateChange;
            }
        }
    }

    void OnStateChange()
    {
        RefreshStatus();
    }

    private void OnRewardVideo(bool ret)
    {
        RefreshStatus();
    }

    public BtnState RefreshStatus()
    {
        foreach (var btn in buttons)
        {
            btn.Value.gameObject.SetActive(false);
        }

        BtnState state;
        // Guide takes priority over ad availability. IsVideoReady, when set, overrides the
        // ADManager check; without an ADManager no video is ready.
        if (GuideView.IsGuiding)
        {
            state = BtnState.Guide;
        }
        else if (IsVideoReady != null)
        {
            state = IsVideoReady() ? BtnState.Ready : BtnState.NoAD;
        }
        else
        {
            state = ADManager.Instance != null && ADManager.Instance.IsRewardedVideoReady() ? BtnState.Ready : BtnState.NoAD;
        }
        // Expects buttons to hold an entry for whichever state was chosen; every other button
        // stays hidden from the loop above.
        buttons[state].gameObject.SetActive(true);
        return state;
    }
    public Func<bool> IsVideoReady;
    public Action<BtnState> onClickBtn;

}
