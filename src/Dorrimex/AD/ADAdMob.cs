/*
 * Runs Google Mobile Ads banner, interstitial and rewarded-video ads as the ADBase implementation,
 * and attaches Vungle and AdColony extras to every interstitial and rewarded request. Init starts
 * the SDK and calls OnInit straight away, which creates the banner view and starts the first
 * interstitial and rewarded loads; the banner loads only when ShowBanner is called. Each
 * full-screen format keeps a loading flag and a showing flag. Load refuses to start while a
 * request is in flight or an ad is already loaded. Show runs a coroutine that loads, waits for the
 * ad and then shows it. A failed load is retried after ReloadTime, and closing an ad starts the
 * next load.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api.Mediation.Vungle;
using GoogleMobileAds.Api.Mediation.AdColony;
using Dorrimex.Async;
using Dorrimex.Util;
using Dorrimex.Analysis;
using GoogleMobileAds.Api.Mediation.UnityAds;

namespace Dorrimex.AD
{
    public class ADAdMob : ADBase
    {
        private BannerView _bannerView;
        private InterstitialAd _interstitial;
        /// <summary>
        /// The pending show coroutine. ShowInterstitial replaces it and StopInterstitial cancels
        /// it.
        /// </summary>
        private Coroutine _InterstitialCoroutine;
        /// <summary>
        /// Set just before Show and cleared by OnAdClosed or StopInterstitial.
        /// </summary>
        private bool _isInterstitialShowing = false;
        /// <summary>
        /// Set just before LoadAd and cleared by OnAdLoaded or OnAdFailedToLoad, so at most one
        /// interstitial request is in flight.
        /// </summary>
        private bool _isInterstitialLoading = false;

        /// <summary>
        /// Holds RewardBasedVideoAd.Instance. That object takes its unit ID on each LoadAd rather
        /// than at construction, which is why _rewardedVideoID is kept next to it.
        /// </summary>
        private RewardBasedVideoAd _rewardBasedVideo;
        private string _rewardedVideoID;
        private Coroutine _rewardedVideoCoroutine;
        private bool _isRewardVideoShowing = false;
        private bool _isRewardVideoLoading = false;

        /// <summary>
        /// Delay handed to ExecuteDelay before a failed load is retried; 5 by default.
        /// </summary>
        public float ReloadTime = 5;

        public override void Init(string appID)
        {
            // Initialize is not awaited here, so OnInit always receives true from this path.
            GoogleMobileAds.Api.MobileAds.Initialize(appID);
            OnInit(true);
        }

        public override void OnInit(bool success)
        {
            SetBanner(ADConfig.Ins.BannerID, ShowLocType.Bottom);
            SetInterstitial(ADConfig.Ins.InterstitialID);
            SetRewardedVideo(ADConfig.Ins.RewardedVideoID);
            UnityAds.SetGDPRConsentMetaData(true);
        }

        public override void SetBanner(string unitID, ShowLocType location = ShowLocType.Bottom)
        {
            ADDebug.Log("Banner Init");
            var bannerSize = ADConfig.Ins.BannerSize;
            // Bottom maps to AdPosition.Bottom, and any other ADLocation maps to AdPosition.Top.
            var adPosition = ADConfig.Ins.BannerLocation == ADLocation.Bottom ? AdPosition.Bottom : AdPosition.Top;
            // The float size is truncated: a BannerSize of (320.9, 50) gives a 320 x 50 AdSize.
            _bannerView = new BannerView(unitID, new AdSize((int)bannerSize.x, (int)bannerSize.y), adPosition);

            _bannerView.OnAdLoaded += (object sender, EventArgs args) =>
            {
                ADDebug.Log("Banner Load Success \t" + _bannerView.MediationAdapterClassName());
                // The "AD_Banner_Show" analytics event is sent when a load succeeds.
                AnalysisManager.Instance.Event("AD_Banner_Show");
            };
            _bannerView.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) =>
            {
                ADDebug.Error("Banner Load Failed : " + (args == null ? " Args Null !" : args.Message));
                // A failed load schedules a new LoadAd on the same _bannerView. Every further
                // failure schedules another, so retries continue until a load succeeds.
                UnityThread.ExecuteUpdate(() =>
                {
                    this.ExecuteDelay(() =>
                    {
                        var request = new AdRequest.Builder().Build();
                        _bannerView.LoadAd(request);
                    }, ReloadTime, true);
                });

            };
            _bannerView.OnAdOpening += (object sender, EventArgs args) =>
            {
                ADDebug.Log("Banner Open");
            };
            _bannerView.OnAdClosed += (object sender, EventArgs args) =>
            {
                ADDebug.Log("Banner Close");
            };
            _bannerView.OnAdLeavingApplication += (object sender, EventArgs args) =>
            {
            };
        }

        public override void ShowBanner()
        {
            // The banner is skipped only when both RemoveAD and RemoveADBanner hold. If
            // RemoveADBanner is false, banners still load for players whose ads are removed.
            if (RemoveAD && ADConfig.Ins.RemoveADBanner)
            {
                ADDebug.Log("Remove AD : Banner");
                return;
            }
            ADDebug.Log("Banner Load Start");
            var request = new AdRequest.Builder().Build();
            _bannerView.LoadAd(request);
        }

        public override void SetInterstitial(string unitID)
        {
            ADDebug.Log("Interstitial Init");
            _interstitial = new InterstitialAd(unitID);
            _interstitial.OnAdLoaded += (object sender, EventArgs args) =>
            {
                _isInterstitialLoading = false;
                ADDebug.Log("Interstitial Load Success \t" + _interstitial.MediationAdapterClassName());
            };
            _interstitial.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) =>
            {
                _isInterstitialLoading = false;
                ADDebug.Error("Interstitial Load Failed : " + (args == null ? " Args Null !" : args.Message));

                UnityThread.ExecuteUpdate(() =>
                {
                    this.ExecuteDelay(() =>
                    {
                        // The retry goes through LoadInterstitial's guards, so it is dropped if
                        // RemoveAD has been set in the meantime or an ad is already loaded.
                        LoadInterstitial();
                    }, ReloadTime, true);
                });

            };
            _interstitial.OnAdOpening += (object sender, EventArgs args) =>
            {
                ADDebug.Log("Interstitial Open");
            };
            _interstitial.OnAdClosed += (object sender, EventArgs args) =>
            {
                // Clearing the flag before reloading lets the next ShowInterstitial through, and
                // the reload queues a fresh ad for it.
                _isInterstitialShowing = false;
                ADDebug.Log("Interstitial Close");
                LoadInterstitial();
            };
            _interstitial.OnAdLeavingApplication += (object sender, EventArgs args) =>
            {
                ADDebug.Log("Interstitial Leave App");
            };
            //after set 
            LoadInterstitial();
        }

        public override void LoadInterstitial(Action onDone = null)
        {
            // The guards run in this order: removal, a request in flight, then an ad already held.
            // Only when all three pass is a new request built.
            if (RemoveAD && ADConfig.Ins.RemoveADInterstitial)
            {
                ADDebug.Log("Remove AD : Interstitial");
                return;
            }
            if (_isInterstitialLoading)
            {
                ADDebug.Log("Interstitial Is Loading");
                return;
            }
            if (_interstitial.IsLoaded())
            {
                ADDebug.Log("Interstitial IsLoaded");
                return;
            }
            ADDebug.Log("Interstitial Load Start");
            // The Vungle placement and the AdColony user and zone IDs come from ADConfig. Both
            // extras objects are built fresh for each request.
            var extra_v = new VungleInterstitialMediationExtras();
            extra_v.SetAllPlacements(new string[] { ADConfig.Ins.VungleIntersitialID });

            var extra_ac = new AdColonyMediationExtras();
            extra_ac.SetUserId(ADConfig.Ins.AdColonyUserID);
            extra_ac.SetZoneId(ADConfig.Ins.AdColonyIntersitialZoneID);
            extra_ac.SetShowPrePopup(false);
            extra_ac.SetShowPostPopup(false);
            extra_ac.SetTestMode(false);
            extra_ac.SetGDPRRequired(true);
            extra_ac.SetGDPRConsentString("1");

            var request = new AdRequest.Builder().AddMediationExtras(extra_ac).AddMediationExtras(extra_v).Build();
            // Setting the flag before LoadAd makes calls from the retry, the show coroutine or
            // OnAdClosed return early until the SDK reports a result.
            _isInterstitialLoading = true;
            _interstitial.LoadAd(request);
        }

        public override bool IsInterstitialReady()
        {
            // Reports the SDK's loaded state only. RemoveAD is not consulted.
            return _interstitial.IsLoaded();
        }

        public override void ShowInterstitial()
        {
            if (RemoveAD && ADConfig.Ins.RemoveADInterstitial)
            {
                ADDebug.Log("Remove AD : Interstitial");
                return;
            }
            if (_isInterstitialShowing)
            {
                ADDebug.Log("Interstitial IsShowing");
                return;
            }
            // A second ShowInterstitial before the first ad appears stops the earlier wait, so
            // only one coroutine reaches Show.
            if (_InterstitialCoroutine != null)
            {
                StopCoroutine(_InterstitialCoroutine);
                _InterstitialCoroutine = null;
            }
            _InterstitialCoroutine = StartCoroutine(ShowInterstitialDelay());
        }

        private IEnumerator ShowInterstitialDelay()
        {
            if (_isInterstitialShowing)
            {
                yield break;
            }
            // Starts a load in case none is pending. LoadInterstitial returns at once if one is in
            // flight or an ad is already loaded.
            LoadInterstitial();
            // Polls once per frame. Failed loads reschedule themselves through OnAdFailedToLoad,
            // so the loop waits across them until a load succeeds or StopInterstitial stops the
            // coroutine.
            while (!_interstitial.IsLoaded())
            {
                yield return null;
            }
            ADDebug.Log("Interstitial Show");
            AnalysisManager.Instance.Event("AD_Interstitial_Show");
            // Set before Show so that ShowInterstitial calls made while the ad is up are ignored
            // until OnAdClosed.
            _isInterstitialShowing = true;
            _interstitial.Show();
        }

        public override void StopInterstitial()
        {
            ADDebug.Log("Interstitial Stop");
            if (_InterstitialCoroutine != null)
            {
                StopCoroutine(_InterstitialCoroutine);
                _InterstitialCoroutine = null;
            }
            // Clears the flag and the pending wait. It does not close an ad that is already on
            // screen.
            _isInterstitialShowing = false;
        }

        /// <summary>
        /// Reflects only the rewarded-video flag. Interstitial state stays in
        /// _isInterstitialShowing.
        /// </summary>
        public override bool IsShowing { get { return _isRewardVideoShowing; } }

        public override void SetRewardedVideo(string unitID)
        {
            ADDebug.Log("Set RewardedVideo");
            // Instance is a shared object, so the handlers below are attached to it each time
            // SetRewardedVideo runs.
            _rewardBasedVideo = RewardBasedVideoAd.Instance;
            _rewardedVideoID = unitID;


            _rewardBasedVideo.OnAdLoaded += (object sender, EventArgs args) =>
            {
                _isRewardVideoLoading = false;
                ADDebug.Log("RewardedVideo Load Success \t" + _rewardBasedVideo.MediationAdapterClassName());
                // The analytics event and the OnRewardVideoLoaded listener are run through
                // UnityThread.ExecuteUpdate rather than directly in the SDK handler.
                UnityThread.ExecuteUpdate(() =>
                {
                    AnalysisManager.Instance.Event("AD_RewardedVideo_Load");
                    OnRewardVideoLoaded();
                });
            };
            _rewardBasedVideo.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) =>
            {
                _isRewardVideoLoading = false;
                ADDebug.Error("RewardedVideo Load Failed : " + (args == null ? " Args Null !" : args.Message));
                UnityThread.ExecuteUpdate(() =>
                {
                    // Listeners hear of the failure first, and then a retry is scheduled after
                    // ReloadTime.
                    OnRewardVideoLoadFailed();
                    this.ExecuteDelay(() =>
                    {
                        LoadRewardedVideo();
                    }, ReloadTime, true);
                });

            };
            _rewardBasedVideo.OnAdOpening += (object sender, EventArgs args) =>
            {
                ADDebug.Log("RewardedVideo Open");
            };
            _rewardBasedVideo.OnAdStarted += (object sender, EventArgs args) =>
            {
                ADDebug.Log("RewardedVideo Started");
            };
            _rewardBasedVideo.OnAdRewarded += (object sender, Reward reward) =>
            {
                ADDebug.Log("RewardedVideo Rewarded");
                UnityThread.ExecuteUpdate(() =>
                {
                    AnalysisManager.Instance.Event("AD_RewardedVideo_Reward");
                    OnRewardVideo(true);
                    // The callback is used once and then set to null. ShowRewardedVideo assigns
                    // the next one.
                    OnRewardVideo = null;
                });
            };
            _rewardBasedVideo.OnAdClosed += (object sender, EventArgs args) =>
            {
                ADDebug.Log("RewardedVideo Close");
                _isRewardVideoShowing = false;
                // The show coroutine has already finished after calling Show, so only the
                // reference is dropped here.
                _rewardedVideoCoroutine = null;

                UnityThread.ExecuteUpdate(() =>
                {
                    // The reload goes through ExecuteDelay with a zero delay rather than
                    // LoadRewardedVideo being called inside the SDK event.
                    this.ExecuteDelay(() =>
                    {
                        LoadRewardedVideo();
                    }, 0f, true);
                });
                // Runs directly in the SDK event handler, not through UnityThread.ExecuteUpdate
                // like the loaded and failed listeners.
                OnRewardVideoClosed();
            };
            _rewardBasedVideo.OnAdLeavingApplication += (object sender, EventArgs args) =>
            {
                ADDebug.Log("RewardedVideo Leave App");
            };
            // Starts the first rewarded load as soon as the handlers are attached.
            LoadRewardedVideo();
        }

        public override void LoadRewardedVideo(Action onDone = null)
        {
            // These guards match LoadInterstitial's: removal, a request in flight, then an ad
            // already loaded.
            if (RemoveAD && ADConfig.Ins.RemoveADRewardedVideo)
            {
                ADDebug.Log("Remove AD : RewardedVideo");
                return;
            }
            if (_isRewardVideoLoading)
            {
                ADDebug.Log("RewardedVideo Is Loading");
                return;
            }
            if (_rewardBasedVideo.IsLoaded())
            {
                ADDebug.Log("RewardedVideo IsLoaded");
                return;
            }
            ADDebug.Log("RewardedVideo Load Start");

            var extra_v = new VungleRewardedVideoMediationExtras();
            extra_v.SetAllPlacements(new string[] { ADConfig.Ins.VungleRewardedVideoID });

            var extra_ac = new AdColonyMediationExtras();
            extra_ac.SetUserId(ADConfig.Ins.AdColonyUserID);
            extra_ac.SetZoneId(ADConfig.Ins.AdColonyRewardedVideoZoneID);
            extra_ac.SetShowPrePopup(false);
            extra_ac.SetShowPostPopup(false);
            extra_ac.SetTestMode(false);
            extra_ac.SetGDPRRequired(true);
            extra_ac.SetGDPRConsentString("1");
            var request = new AdRequest.Builder().AddMediationExtras(extra_ac).AddMediationExtras(extra_v).Build();
            _isRewardVideoLoading = true;
            // The unit ID stored by SetRewardedVideo is sent with every request.
            _rewardBasedVideo.LoadAd(request, _rewardedVideoID);
        }

        public override bool IsRewardedVideoReady()
        {
            return _rewardBasedVideo.IsLoaded();
        }

        public override void ShowRewardedVideo(Action<bool> callback)
        {
            // When ads are removed, the callback is neither stored nor invoked, so the caller gets
            // no result.
            if (RemoveAD && ADConfig.Ins.RemoveADRewardedVideo)
            {
                ADDebug.Log("Remove AD : RewardedVideo");
                return;
            }
            if (_isRewardVideoShowing)
            {
                ADDebug.Log("RewardedVideo IsShowing");
                return;
            }
            // Assigned after the showing check, so a call during playback leaves the callback that
            // the current reward will invoke.
            OnRewardVideo = callback;
            // Restarting the coroutine leaves a single pending show, which uses the callback just
            // stored.
            if (_rewardedVideoCoroutine != null)
            {
                StopCoroutine(_rewardedVideoCoroutine);
                _rewardedVideoCoroutine = null;
            }
            _rewardedVideoCoroutine = StartCoroutine(RewardedVideoDelay());
        }

        private IEnumerator RewardedVideoDelay()
        {
            if (_isRewardVideoShowing)
            {
                yield break;
            }
            LoadRewardedVideo();
            // Waits across failed loads, which retry themselves, until an ad is loaded or
            // StopRewardedVideo stops the coroutine.
            while (!_rewardBasedVideo.IsLoaded())
            {
                yield return null;
            }
            ADDebug.Log("RewardedVideo Show ");
            AnalysisManager.Instance.Event("AD_RewardedVideo_Show");
            // Set before Show so that further ShowRewardedVideo calls are refused until OnAdClosed
            // clears it.
            _isRewardVideoShowing = true;
            _rewardBasedVideo.Show();
        }

        public override void StopRewardedVideo()
        {
            ADDebug.Log("RewardedVideo Stop");
            if (_rewardedVideoCoroutine != null)
            {
                StopCoroutine(_rewardedVideoCoroutine);
                _rewardedVideoCoroutine = null;
            }
            // Clears the flag and the pending wait, but does not close a video that is already
            // playing.
            _isRewardVideoShowing = false;
        }
    }
}
