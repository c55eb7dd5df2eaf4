// Stands in for Google Mobile Ads (GoogleMobileAds.Api; AdPosition and the other types the game
// ships under src/GoogleMobileAds stay there). A plain ad service with no network: a
// requested ad loads at once, and a shown ad opens and closes (a rewarded video also starts and
// rewards), raising those events in that order.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }

    public class AdSize
    {
        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
    }

    /// <summary>
    /// Settings a mediated network reads from an ad request.
    /// </summary>
    public abstract class MediationExtras
    {
        public Dictionary<string, string> Extras = new Dictionary<string, string>();
    }

    public class AdRequest
    {
        private AdRequest(List<MediationExtras> extras)
        {
            MediationExtras = extras;
        }

        public List<MediationExtras> MediationExtras { get; private set; }

        public class Builder
        {
            private readonly List<MediationExtras> _extras = new List<MediationExtras>();

            public Builder AddMediationExtras(MediationExtras extras)
            {
                _extras.Add(extras);
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(_extras);
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    /// <summary>
    /// What every ad format of the plain service shares: load, show and their events.
    /// </summary>
    public abstract class AdBase
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        /// <summary>
        /// Never raised: without a network every request loads.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad { add { } remove { } }
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        /// <summary>
        /// Never raised: nobody taps an ad here.
        /// </summary>
        public event EventHandler<EventArgs> OnAdLeavingApplication { add { } remove { } }

        protected bool loaded;

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>
        /// No mediated network serves here, so no adapter.
        /// </summary>
        public string MediationAdapterClassName()
        {
            return string.Empty;
        }

        protected void Load()
        {
            loaded = true;
            Raise(OnAdLoaded, EventArgs.Empty);
        }

        protected static void Raise<T>(EventHandler<T> handler, T args)
        {
            if (handler != null)
            {
                handler(null, args);
            }
        }

        protected void RaiseOpening()
        {
            Raise(OnAdOpening, EventArgs.Empty);
        }

        protected void RaiseClosed()
        {
            Raise(OnAdClosed, EventArgs.Empty);
        }
    }

    public class BannerView : AdBase
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }
    }

    public class InterstitialAd : AdBase
    {
        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        /// <summary>
        /// Shows the loaded ad, which is used up.
        /// </summary>
        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            RaiseOpening();
            RaiseClosed();
        }
    }

    public class RewardBasedVideoAd : AdBase
    {
        private static RewardBasedVideoAd _instance;

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        private RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RewardBasedVideoAd();
                    // An engine reset starts fresh: the shared ad goes, with the handlers of the
                    // destroyed objects.
                    PluginUpdater.Ensure();
                    PluginUpdater.Cleared += Drop;
                }
                return _instance;
            }
        }

        private static void Drop()
        {
            PluginUpdater.Cleared -= Drop;
            _instance = null;
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Load();
        }

        /// <summary>
        /// Plays the loaded video to its end: opens, starts, rewards, closes. The video is used up.
        /// </summary>
        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            RaiseOpening();
            Raise(OnAdStarted, EventArgs.Empty);
            Raise(OnAdRewarded, new Reward { Type = string.Empty, Amount = 1 });
            RaiseClosed();
        }
    }
}
