/*
 * Lazily created singleton that manages one bottom-anchored AdMob banner. Load requests a banner
 * only when no load is pending or has succeeded. The loaded callback marks the banner ready and
 * asks AdsManager to show the banner placement. Opening, leaving the app and successful shows are
 * counted on Blog.Instance.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;

public class BannerAdsManager
{
	private static BannerAdsManager instance = null;

	private BannerView bannerView = null;

	/// <summary>
	/// -1 means not requested or failed, 0 means a request is in flight, and 1 means loaded. Load
	/// acts only at -1, so repeated calls while loading or after a success are ignored.
	/// </summary>
	private int bannerViewLoaded = -1;

	public static BannerAdsManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new BannerAdsManager();
			}
			return instance;
		}
	}

	private BannerAdsManager()
	{
	}

	private void RequestBanner(string id)
	{
		bannerViewLoaded = 0;
		// The view of a failed load is destroyed before a new one replaces it.
		if (bannerView != null)
		{
			bannerView.Destroy();
		}
		bannerView = new BannerView(id, AdSize.Banner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
		bannerView.OnAdLoaded += AdmobHandleOnAdLoaded;
		bannerView.OnAdFailedToLoad += AdmobHandleOnAdFailedToLoad;
		bannerView.OnAdOpening += (sender, args) =>
		{
			Blog.Instance.click_banner++;
		};
		bannerView.OnAdLeavingApplication += (sender, args) =>
		{
			Blog.Instance.click_banner_2++;
		};
	}

	private void AdmobHandleOnAdLoaded(object sender, EventArgs args)
	{
		bannerViewLoaded = 1;
		Debug.Log("bannerView Load Success");
		AdsManager.Instance.ShowAd(AdsType.BANNER);
	}

	private void AdmobHandleOnAdFailedToLoad(object sender, EventArgs args)
	{
		bannerViewLoaded = -1;
		Debug.Log("bannerView Load Failed");
	}

	public void Load(string id)
	{
		if (bannerViewLoaded < 0)
		{
			RequestBanner(id);
		}
	}

	public void Show()
	{
		// Show needs a finished load. A banner that was hidden but is still loaded can be shown
		// again without another request.
		if (bannerViewLoaded == 1 && bannerView != null)
		{
			bannerView.Show();
			Blog.Instance.show_banner++;
		}
	}

	public void Hide()
	{
		if (bannerView != null)
		{
			bannerView.Hide();
		}
	}

	public bool IsLoaded()
	{
		return (bannerViewLoaded == 1) ? true : false;
	}
}
