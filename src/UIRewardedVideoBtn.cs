/*
 * Rewarded-video button that hides itself unless a video is ready and IsCanShow allows it. It
 * hooks ADManager's loaded, reward and closed events, each of which re-runs RefreshStatus, and on
 * click logs analytics, then shows the video and invokes OnCloseVideo only when the callback
 * reports success. Listeners stay attached through disable, so a button that RefreshStatus
 * deactivated can reactivate itself when a video loads; they come off only on destroy.
 */
using UnityEngine;
using Dorrimex.AD;
using UnityEngine.EventSystems;
using Dorrimex.UI;
using Dorrimex.Analysis;
using UI;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

[RequireComponent(typeof(Image))]
public class UIRewardedVideoBtn : MonoBehaviour
{
    public Image TargetImage;
    public Sprite ImageEnable;
    public Sprite ImageDisable;
    public Color ColorEnable = Color.white;
    public Color ColorDisable = Color.white;
    public UnityEvent OnCloseVideo;
    /// <summary>
    /// Read only when a video is ready, because &amp;&amp; short-circuits; it must be assigned by
    /// then or RefreshStatus throws.
    /// </summary>
    public Func<bool> IsCanShow;

    public void Awake()
    {
        if (TargetImage == null)
        {
            TargetImage = GetComponent<Image>();
        }
        // Assigned, not added, so any earlier onClick handler on this object is replaced.
        UIEventListener.Get(gameObject).onClick = OnClick;
    }

    public void Reset()
    {
        if (TargetImage == null)
        {
            TargetImage = GetComponent<Image>();
        }
    }

    public void OnEnable()
    {
        // The listeners are still attached after a disable, so they come off first to stay single.
        ListenerEvent(false);
        ListenerEvent(true);
    }

    public void OnDisable()
    {

    }

    public void OnDestroy()
    {
        ListenerEvent(false);
    }

    private void ListenerEvent(bool value)
    {
        // If ADManager.Instance is null, nothing is attached or removed, and no retry happens
        // until the next enable.
        if (ADManager.Instance != null)
        {
            if (value)
            {
                ADManager.Instance.OnRewardVideoLoaded += OnRewardedVideoLoaded;
                ADManager.Instance.OnRewardVideo += OnRewardVideo;
                ADManager.Instance.OnRewardVideoClosed += OnRewardedVideoLoaded;
            }
            else
            {
                ADManager.Instance.OnRewardVideoLoaded -= OnRewardedVideoLoaded;
                ADManager.Instance.OnRewardVideo -= OnRewardVideo;
                ADManager.Instance.OnRewardVideoClosed -= OnRewardedVideoLoaded;
            }
        }
    }

    public void OnRewardVideo(bool ret)
    {
        RefreshStatus();
    }

    public void OnRewardedVideoLoaded()
    {
        RefreshStatus();
    }

    public void RefreshStatus()
    {
        bool isReady = ADManager.Instance.IsRewardedVideoReady();
        gameObject.SetActive(isReady&&IsCanShow());
    }

    public void OnClick(GameObject go, PointerEventData data)
    {
        bool readyState = ADManager.Instance.IsRewardedVideoReady();
        if (readyState)
        {
            AnalysisManager.Instance.Event("RewardAD", "RWAD_UI", "RWADin" + go.name, "State", "Ready");
        }

        // With no video ready the click only refreshes, which hides the button.
        if (!readyState)
        {
            RefreshStatus();
            return;
        }

        AnalysisManager.Instance.Event("RewardAD", "RWAD_UI", "RWADin" + go.name, "State", "Show");

        // A false result does nothing in this callback; refreshing is then left to the ADManager
        // events.
        ADManager.Instance.ShowRewardedVideo((bool ret) =>
        {
            if (ret)
            {
                Debug.Log("VideoFinished");
                OnCloseVideo.Invoke();
                RefreshStatus();
                AnalysisManager.Instance.Event("RewardAD", "RWAD_UI", "RWADin" + go.name, "State", "Success");
            }
        });
    }
}
