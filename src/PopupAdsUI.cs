/// <summary>
/// Shows a native ad of NativeAdsManager as a pop-up.
/// </summary>
public class PopupAdsUI : BaseUI
{
    public void RefreshAds(AdsType type)
    {
        throw new System.NotImplementedException("issue 11 Ads");
    }
}
