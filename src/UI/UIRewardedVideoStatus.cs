/*
 * Shows whether a rewarded video is ready by swapping an Image's sprite and color. It refreshes on
 * enable and on each loaded event from ADManager, subscribing while enabled and unsubscribing on
 * disable, so a disabled object gets no callbacks and catches up on its next enable.
 */
using UnityEngine;
using Dorrimex.AD;
using UnityEngine.UI;

namespace UI
{
    public class UIRewardedVideoStatus : MonoBehaviour
    {
        public Image TargetImage;
        public Sprite ImageEnable;
        public Sprite ImageDisable;
        public Color ColorEnable = Color.white;
        public Color ColorDisable = Color.white;

        public void Awake()
        {
            if (TargetImage == null)
            {
                TargetImage = GetComponent<Image>();
            }
        }

        /// <summary>
        /// Reset runs in the editor when the component is added or reset, so the image is filled in
        /// before play.
        /// </summary>
        public void Reset()
        {
            if (TargetImage == null)
            {
                TargetImage = GetComponent<Image>();
            }
        }

        public void OnEnable()
        {
            RefreshStatus();
            ADManager.Instance.OnRewardVideoLoaded += OnRewardedVideoLoaded;
        }

        public void OnDisable()
        {
            ADManager.Instance.OnRewardVideoLoaded -= OnRewardedVideoLoaded;
        }

        public void OnRewardedVideoLoaded()
        {

            RefreshStatus();
        }
        public void RefreshStatus()
        {
            bool isReady = ADManager.Instance.IsRewardedVideoReady();
            TargetImage.sprite = isReady ? ImageEnable : ImageDisable;
            TargetImage.color = isReady ? ColorEnable : ColorDisable;
        }
    }
}
