using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a native ad of NativeAdsManager as a pop-up.
/// </summary>
public class PopupAdsUI : BaseUI
{
    public Text TitleText;
    public Text BodyText;
    public Text CallToActionText;

    AdsType adsType;

    /// <summary>
    /// Every native load refreshes the pop-up as well; only an open pop-up showing an ad that
    /// NativeAdsManager.ShowAds has marked shown (so no longer loaded) takes it and records the
    /// impression.
    /// </summary>
    public void RefreshAds(AdsType type)
    {
        if (!gameObject.activeSelf || NativeAdsManager.Instance.IsLoaded(type))
        {
            return;
        }
        AdsStruct ads = NativeAdsManager.Instance.GetAds(type);
        if (ads == null)
        {
            return;
        }
        adsType = type;
        TitleText.text = ads.Title;
        BodyText.text = ads.Body;
        CallToActionText.text = ads.CallToAction;
        NativeAdsManager.Instance.RecordImpression(type);
    }

    public void OnPressAdsHandler()
    {
        NativeAdsManager.Instance.ClickCallBack(adsType);
        Hide();
    }

    public void OnPressClose()
    {
        Hide();
    }
}
