/*
 * Routes native-ad calls for the GAME_START, GAME_EXIT and GAME_RESULT slots to the matching
 * Facebook helper singleton, and caches each slot's ad content in an AdsStruct. Refresh and
 * RefreshAdChoice fill that cache field by field and then ask the popup ads UI to redraw. ShowAds
 * marks the helper's ad as shown, bumps a counter in Blog, opens the popup and has it refresh for
 * the slot. Any other AdsType falls through every switch: queries return false or null and
 * commands do nothing, although ShowAds still opens the popup.
 */
using UnityEngine;

public class NativeAdsManager
{
    //每个按钮的facebook广告实例
    AdsStruct GameStartedFbAdStruct;
    /// <summary>
    /// Each AdsStruct stays null until the first Refresh or RefreshAdChoice for its slot, so GetAds
    /// can return null before then.
    /// </summary>
    AdsStruct LeavelGameFbAdStruct;

    AdsStruct GameResultFbAdStruct;

    static NativeAdsManager instance = null;

    public static NativeAdsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new NativeAdsManager();
            }
            return instance;
        }
    }

    private NativeAdsManager()
    {
    }

    /// <summary>
    /// 检查广告是否加载
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool IsLoaded(AdsType type)
    {
        // The first call for a slot builds that slot's helper, which looks up its placement ID.
        switch (type)
        {
            case AdsType.GAME_START:
                return GameStartFacebookNativeHelper.Instance.GetLoaded();
            case AdsType.GAME_EXIT:
                return LeavelGameFacebookNativeHelper.Instance.GetLoaded();
            case AdsType.GAME_RESULT:
                return GameResultFacebookNativeHelper.Instance.GetLoaded();
        }
        return false;
    }

    /// <summary>
    /// 广告加载
    /// </summary>
    /// <returns></returns>
    public void LoadAds(AdsType type)
    {
        // Goes through the helpers' ChangeAds, so the IsLoaded check in their LoadAds is not
        // applied.
        switch (type)
        {
            case AdsType.GAME_START:
                GameStartFacebookNativeHelper.Instance.ChangeAds();
                break;
            case AdsType.GAME_EXIT:
                LeavelGameFacebookNativeHelper.Instance.ChangeAds();
                break;
            case AdsType.GAME_RESULT:
                GameResultFacebookNativeHelper.Instance.ChangeAds();
                break;
        }
    }

    public void ShowAds(AdsType AdType)
    {
        switch (AdType)
        {
            case AdsType.GAME_START:
                GameStartFacebookNativeHelper.Instance.SetShowed();
                Blog.Instance.show_native_start++;
                break;
            case AdsType.GAME_EXIT:
                LeavelGameFacebookNativeHelper.Instance.SetShowed();
                Blog.Instance.show_native_leave++;
                break;
            case AdsType.GAME_RESULT:
                GameResultFacebookNativeHelper.Instance.SetShowed();
                Blog.Instance.show_native_result++;
                break;
        }
        // Runs for every AdType, including values no case matched; the popup is shown and then
        // refreshed for the same slot.
        UIManager.Instance.Show(UIManager.Instance.PopupAdsUIName);
        (UIManager.Instance.DicUI[UIManager.Instance.PopupAdsUIName] as PopupAdsUI).RefreshAds(AdType);
    }

    /// <summary>
    /// 广告刷新接口
    /// </summary>
    /// <param name="title"></param>
    /// <param name="body"></param>
    /// <param name="subtitle"></param>
    /// <param name="socialContent"></param>
    /// <param name="callToAction"></param>
    /// <param name="texture"></param>
    public void Refresh(AdsType AdType, string title, string body, string subtitle, string socialContent, string callToAction, Texture2D texture, Texture2D icon)
    {
        // The slot's existing struct is reused so that Refresh and RefreshAdChoice each keep the
        // other's fields. For example, RefreshAdChoice on an empty GAME_RESULT slot creates a
        // struct holding only the AdChoices data. A later Refresh then fills the title, body and
        // images into that same object and leaves the AdChoices fields in place.
        AdsStruct currentAdStruct = null;

        switch (AdType)
        {
            case AdsType.GAME_START:
                currentAdStruct = GameStartedFbAdStruct;
                break;
            case AdsType.GAME_EXIT:
                currentAdStruct = LeavelGameFbAdStruct;
                break;
            case AdsType.GAME_RESULT:
                currentAdStruct = GameResultFbAdStruct;
                break;
        }

        if (currentAdStruct == null)
        {
            currentAdStruct = new AdsStruct();
        }

        currentAdStruct.Title = title;
        currentAdStruct.Texture = texture;
        currentAdStruct.Icon = icon;
        currentAdStruct.Body = body;
        currentAdStruct.Subtitle = subtitle;
        currentAdStruct.CallToAction = callToAction;
        currentAdStruct.SocialContext = socialContent;

        // Writing back matters only when a new struct was just created. For an AdsType outside the
        // three cases, that new struct is dropped, yet the UI is still refreshed.
        switch (AdType)
        {
            case AdsType.GAME_START:
                GameStartedFbAdStruct = currentAdStruct;
                break;
            case AdsType.GAME_EXIT:
                LeavelGameFbAdStruct = currentAdStruct;
                break;
            case AdsType.GAME_RESULT:
                GameResultFbAdStruct = currentAdStruct;
                break;
        }
        RefreshUI(AdType);
    }

    /// <summary>
    /// 广告选择图标刷新接口
    /// </summary>
    /// <param name="AdChoiceIcon"></param>
    /// <param name="AdChoicesLinkUrl"></param>
    /// <param name="AdChoicesText"></param>
    public void RefreshAdChoice(AdsType AdType, Texture2D AdChoiceIcon, string AdChoicesLinkUrl, string AdChoicesText)
    {
        // Same lookup, create and write-back steps as Refresh, touching only the three AdChoices
        // fields.
        AdsStruct currentAdStruct = null;
        switch (AdType)
        {
            case AdsType.GAME_START:
                currentAdStruct = GameStartedFbAdStruct;
                break;
            case AdsType.GAME_EXIT:
                currentAdStruct = LeavelGameFbAdStruct;
                break;
            case AdsType.GAME_RESULT:
                currentAdStruct = GameResultFbAdStruct;
                break;
        }

        if (currentAdStruct == null)
        {
            currentAdStruct = new AdsStruct();
        }

        currentAdStruct.AdChoiceIcon = AdChoiceIcon;
        currentAdStruct.AdChoicesLinkUrl = AdChoicesLinkUrl;
        currentAdStruct.AdChoicesText = AdChoicesText;

        switch (AdType)
        {
            case AdsType.GAME_START:
                GameStartedFbAdStruct = currentAdStruct;
                break;
            case AdsType.GAME_EXIT:
                LeavelGameFbAdStruct = currentAdStruct;
                break;
            case AdsType.GAME_RESULT:
                GameResultFbAdStruct = currentAdStruct;
                break;
        }
        RefreshUI(AdType);
    }

    /// <summary>
    /// Returns the cached object itself, so a caller's changes to it show up in later refreshes.
    /// </summary>
    public AdsStruct GetAds(AdsType AdType)
    {
        switch (AdType)
        {
            case AdsType.GAME_START:
                return GameStartedFbAdStruct;
            case AdsType.GAME_EXIT:
                return LeavelGameFbAdStruct;
            case AdsType.GAME_RESULT:
                return GameResultFbAdStruct;
        }
        return null;
    }

    /// <summary>
    /// Forwards to the slot's helper, which passes the call to its FacebookAdsBase.
    /// </summary>
    public void RecordImpression(AdsType AdType)
    {
        switch (AdType)
        {
            case AdsType.GAME_START:
                GameStartFacebookNativeHelper.Instance.RecordImpression();
                break;
            case AdsType.GAME_EXIT:
                LeavelGameFacebookNativeHelper.Instance.RecordImpression();
                break;
            case AdsType.GAME_RESULT:
                GameResultFacebookNativeHelper.Instance.RecordImpression();
                break;
        }
    }

    /// <summary>
    /// Forwards the click to the slot's helper and then counts it in Blog separately for each slot.
    /// </summary>
    public void ClickCallBack(AdsType AdType)
    {
        switch (AdType)
        {
            case AdsType.GAME_START:
                GameStartFacebookNativeHelper.Instance.ClickCallBack();
                Blog.Instance.click_native_start++;
                break;
            case AdsType.GAME_EXIT:
                LeavelGameFacebookNativeHelper.Instance.ClickCallBack();
                Blog.Instance.click_native_leave++;
                break;
            case AdsType.GAME_RESULT:
                GameResultFacebookNativeHelper.Instance.ClickCallBack();
                Blog.Instance.click_native_result++;
                break;
        }

    }
    void RefreshUI(AdsType AdType)
    {
        // Skips the redraw when UIManager.Instance is null or the popup entry in DicUI is null.
        if (UIManager.Instance != null && UIManager.Instance.DicUI[UIManager.Instance.PopupAdsUIName] != null)
            (UIManager.Instance.DicUI[UIManager.Instance.PopupAdsUIName] as PopupAdsUI).RefreshAds(AdType);
    }
}
