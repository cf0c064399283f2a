/// <summary>
/// Holds one Facebook native ad wrapper for the game-result slot and forwards load, impression,
/// click, shown and change calls straight to it. The wrapper is built on the first access to
/// Instance, with its ID looked up for the current plan and OS type. SetFacebookAds swaps in
/// another wrapper, and every later call goes to that one.
/// </summary>
public class GameResultFacebookNativeHelper
{
    static GameResultFacebookNativeHelper instance = null;
    FacebookAdsBase facebookAds;

    public static GameResultFacebookNativeHelper Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameResultFacebookNativeHelper();
            }
            return instance;
        }
    }

    private GameResultFacebookNativeHelper()
    {
        string adUnitId = AdIDItemManager.Instance.getADId(AdsType.GAME_RESULT,AdsManager.Instance.mPlanType,AdsManager.Instance.mOsType,EnumAdSource.Facebook);
        // Only null takes the fixed fallback ID; an empty string from the lookup is passed on as
        // it is.
        if (adUnitId == null)
        {
            facebookAds = new FacebookAdsBase("YOUR_GAME_RESULT_PLACEMENT_ID", AdsType.GAME_RESULT);
        }
        else
        {
            facebookAds = new FacebookAdsBase(adUnitId, AdsType.GAME_RESULT);
        }
    }

    /// <summary>
    /// 获取当前广告实例
    /// </summary>
    /// <returns></returns>
    public FacebookAdsBase GetFacebookAds()
    {
        return facebookAds;
    }

    /// <summary>
    /// 设置为用户设定的广告实例
    /// </summary>
    /// <param name="ads"></param>
    public void SetFacebookAds(FacebookAdsBase ads)
    {
        this.facebookAds = ads;
    }

    /// <summary>
    /// 主动加载广告
    /// </summary>
    public void LoadAds()
    {
        // An ad that already reports loaded is kept rather than requested again.
        if (facebookAds.IsLoaded())
        {
            return;
        }
        facebookAds.LoadAds();
    }
    /// <summary>
    /// 获取当前广告实例是否加载成功
    /// </summary>
    /// <returns></returns>
    public bool GetLoaded()
    {
        return facebookAds.IsLoaded();
    }

    public void RecordImpression()
    {
        facebookAds.RecordImpression();
    }

    public void ClickCallBack()
    {
        // Goes through NativeAd directly, so the wrapper must already hold a native ad object.
        facebookAds.NativeAd.ExternalClick();
    }

    public void SetShowed()
    {
        facebookAds.NativeAd.isShowed = true;
    }

    public void ChangeAds()
    {
        // Unlike LoadAds, this forwards without checking IsLoaded first.
        facebookAds.ChangeAds();
    }
}
