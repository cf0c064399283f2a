// Stands in for the Google Mobile Ads Unity plugin: requests load on a later frame, shown ads close on a later frame.
#pragma warning disable CS0067
using System;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    public interface IMobileAdsClient
    {
        void Initialize(string appId);
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Top, Bottom
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class BannerView
    {
        string adUnitId;
        bool destroyed;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        /// <summary>
        /// Every load succeeds here: OnAdLoaded is handed to EngineHost.RunOnMainThread unless the
        /// banner was destroyed, and OnAdFailedToLoad, OnAdOpening and OnAdLeavingApplication are
        /// never raised, unlike the plugin.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            Debug.Log("[Ads] load banner " + adUnitId);
            EngineHost.RunOnMainThread(() => { if (!destroyed && OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty); });
        }

        public void Destroy()
        {
            destroyed = true;
        }

        public void Show()
        {
            Debug.Log("[Ads] show banner " + adUnitId);
        }

        public void Hide()
        {
            Debug.Log("[Ads] hide banner " + adUnitId);
        }
    }

    public class InterstitialAd
    {
        string adUnitId;
        bool loaded;
        bool destroyed;
        public string id;
        public bool showed;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("[Ads] load interstitial " + adUnitId);
            EngineHost.RunOnMainThread(() =>
            {
                if (destroyed) return;
                loaded = true;
                if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>
        /// Does nothing unless loaded and not destroyed; OnAdOpening is raised inside the call and
        /// OnAdClosed is handed to EngineHost.RunOnMainThread, so the ad closes with no user
        /// action.
        /// </summary>
        public void Show()
        {
            if (!loaded || destroyed) return;
            Debug.Log("[Ads] show interstitial " + adUnitId);
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            EngineHost.RunOnMainThread(() => { if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty); });
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance = new RewardBasedVideoAd();
        string adUnitId;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<Reward> OnAdRewarded;

        public static RewardBasedVideoAd Instance
        {
            get { return instance; }
        }

        // The one video and its handlers last for the process; a new start gets a fresh one.
        public static void Reset()
        {
            instance = new RewardBasedVideoAd();
        }

        RewardBasedVideoAd()
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            Debug.Log("[Ads] load reward video " + adUnitId);
            EngineHost.RunOnMainThread(() =>
            {
                loaded = true;
                if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("[Ads] show reward video " + adUnitId);
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            // Every show grants a fixed reward of type "reward" and amount 1, raised before
            // OnAdClosed, whereas the plugin reports the ad unit's own reward and only when it is
            // earned.
            EngineHost.RunOnMainThread(() =>
            {
                if (OnAdRewarded != null) OnAdRewarded(this, new Reward { Type = "reward", Amount = 1 });
                if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
            });
        }
    }

    public class CustomNativeTemplateAd
    {
        string templateId;

        public CustomNativeTemplateAd(string templateId)
        {
            this.templateId = templateId;
        }

        public void RecordImpression()
        {
            Debug.Log("[Ads] impression custom native " + templateId);
        }
    }

    public class CustomNativeEventArgs : EventArgs
    {
        public CustomNativeTemplateAd nativeAd { get; set; }
    }

    public class AdLoader
    {
        string adUnitId;
        string templateId;
        public event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        AdLoader(Builder builder)
        {
            adUnitId = builder.adUnitId;
            templateId = builder.templateId;
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("[Ads] load custom native " + adUnitId + " " + templateId);
            EngineHost.RunOnMainThread(() =>
            {
                if (OnCustomNativeTemplateAdLoaded != null)
                    OnCustomNativeTemplateAdLoaded(this, new CustomNativeEventArgs { nativeAd = new CustomNativeTemplateAd(templateId) });
            });
        }

        public class Builder
        {
            internal string adUnitId;
            internal string templateId;

            public Builder(string adUnitId)
            {
                this.adUnitId = adUnitId;
            }

            /// <summary>
            /// The click callback is ignored, so no click is ever reported.
            /// </summary>
            public Builder ForCustomNativeAd(string templateId, Action<CustomNativeTemplateAd, string> onCustomNativeTemplateAdClicked)
            {
                this.templateId = templateId;
                return this;
            }

            public AdLoader Build()
            {
                return new AdLoader(this);
            }
        }
    }
}
