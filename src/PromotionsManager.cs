using System.Collections.Generic;

/// <summary>
/// Promotion pop-ups of activity products, configured by JsonManager.SetActivityConfig.
/// </summary>
public class PromotionsManager
{
    public static string Pref_LogPromotionSource = "Pref_LogPromotionSource";

    private static PromotionsManager instance = null;

    public string ActivityIDRemoveAD;
    public string ActivityIDCoinsP1_1;
    public string ActivityIDCoinsP1_2;
    public List<string> ActivityIDCoinsP2 = new List<string>();

    public int paidUserPromotionCD;
    public int dayInterval;
    public int levelInterval;
    public bool IsBeforeShop;
    public bool IsAfterAd;
    public bool IsAfterLevel;
    public bool IsAfterLogin;
    public bool IsPaidUser;
    public bool IsAdRemoved;
    public bool needPromotionForUser;
    public bool needNewPopUpPromotion;

    public static PromotionsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PromotionsManager();
            }
            return instance;
        }
    }

    public void OnApplicationLaunch()
    {
        throw new System.NotImplementedException("issue 3 Start");
    }

    public void CountGameLogin()
    {
        throw new System.NotImplementedException("issue 3 Start");
    }

    public bool OnGameLoginIn()
    {
        throw new System.NotImplementedException("issue 3 Start");
    }

    public void OnAdClose()
    {
        throw new System.NotImplementedException("issue 8 Shop");
    }

    public void OnPurchaseFinish(string productId)
    {
        throw new System.NotImplementedException("issue 8 Shop");
    }
}
