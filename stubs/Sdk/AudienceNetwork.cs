// Stands in for the Facebook Audience Network Unity SDK (AudienceNetwork.NativeAd): LoadAd loads on a later frame with placeholder texts.
using System.Collections;
using UnityEngine;

namespace AudienceNetwork
{
    /// <summary>
    /// Imitates a native ad without the network: LoadAd logs, then through
    /// EngineHost.RunOnMainThread fills placeholder texts from the placement id, leaves the image
    /// URLs empty and calls NativeAdDidLoad unless disposed. Image loaders yield nothing;
    /// impressions and clicks only log and raise their callbacks.
    /// </summary>
    public delegate void FBNativeAdBridgeCallback();
    public delegate void FBNativeAdBridgeErrorCallback(string error);

    public class NativeAd
    {
        string placementId;
        AdsType adsType;
        bool disposed;

        public NativeAd(string placementId, AdsType adsType)
        {
            this.placementId = placementId;
            this.adsType = adsType;
        }

        public string Title { get; private set; }
        public string Subtitle { get; private set; }
        public string Body { get; private set; }
        public string CallToAction { get; private set; }
        public string SocialContext { get; private set; }
        public string IconImageURL { get; private set; }
        public string CoverImageURL { get; private set; }
        public string AdChoicesImageURL { get; private set; }
        public bool AdImpression { get; set; }
        public bool isShowed { get; set; }
        public FBNativeAdBridgeCallback NativeAdDidLoad { get; set; }
        public FBNativeAdBridgeCallback NativeAdWillLogImpression { get; set; }
        public FBNativeAdBridgeCallback NativeAdDidClick { get; set; }
        public FBNativeAdBridgeErrorCallback NativeAdDidFailWithError { get; set; }

        public void RegisterGameObjectForImpressionNGUI(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
            Debug.Log("[Ads] load fb native " + placementId + " " + adsType);
            EngineHost.RunOnMainThread(() =>
            {
                if (disposed) return;
                Title = "Title " + placementId;
                Subtitle = "";
                Body = "Body " + placementId;
                CallToAction = "Action " + placementId;
                SocialContext = "";
                IconImageURL = CoverImageURL = AdChoicesImageURL = "";
                if (NativeAdDidLoad != null) NativeAdDidLoad();
            });
        }

        public IEnumerator LoadCoverImage(string url)
        {
            yield break;
        }

        public IEnumerator LoadIconImage(string url)
        {
            yield break;
        }

        public IEnumerator LoadAdChoicesImage(string url)
        {
            yield break;
        }

        public void ExternalLogImpression()
        {
            Debug.Log("[Ads] impression fb native " + placementId);
            if (NativeAdWillLogImpression != null) NativeAdWillLogImpression();
        }

        public void ExternalClick()
        {
            Debug.Log("[Ads] click fb native " + placementId);
            if (NativeAdDidClick != null) NativeAdDidClick();
        }

        public void Dispose()
        {
            disposed = true;
        }

        public static implicit operator bool(NativeAd obj)
        {
            return !ReferenceEquals(obj, null) && !obj.disposed;
        }
    }
}
