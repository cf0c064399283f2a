using System.Collections.Generic;

/// <summary>
/// Shop config, read by JsonUtility from Json/ShopConfig or the server's getconf answer. The
/// activity flags are 1 for on; productA/productB are the two shop groups.
/// </summary>
[System.Serializable]
public class ShopConfig
{
    public List<ProductItemInfo> productA;
    public List<ProductItemInfo> productB;
    public List<ProductActivityInfo> activitiesA;
    public int weightA;
    public int weightB;
    public int promotionUserType;
    public int activityCD;
    public int dayLoginCD;
    public int levelCD;
    public int activityBeforeShop;
    public int activityAfterAd;
    public int activityAfterLevel;
    public int activityAfterLogin;
    public string NoAdsId;
    public float NoAdsPrice;
    public int showNoAds;
}
