/*
 * Loads the game's JSON configuration and word lists at startup and keeps them as one shared
 * singleton. For the ad, ad-ID and shop configs it prefers the copy last saved in PlayerPrefs and
 * otherwise uses bundled Resources text. Init sets the language, starts initCoroutine on the UI
 * manager's MonoBehaviour, and sets up the Facebook SDK. The coroutine parses each file into a
 * field, hands results to the dictionary and ad-ID managers, and then asks the server for shop
 * config and user ID. LoadShopConfig and LoadAdsIdConfig take server data, save it for the next
 * launch, assign the player's shop group once and start billing with the matching product IDs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using Firebase.Analytics;
using Firebase;
using System.Collections.Generic;
using System.Text;
using Facebook.Unity;

public class JsonManager
{
	private string JsonPath;

	public static string PrefKey_AdsConfigure = "adsNewConfigure";

	public static string PrefKey_AdsOldConfigure = "adsConfigure";

	public static string PrefKey_AdsIdConfigure = "AdsIdConfigure";
	
	public static string PrefKey_ShopConfig = "ShopConfig";
	

	public static string Pref_CurrentActivityID = "Pref_CurrentActivityID";

	public bool mInited = false;

	/// <summary>
	/// The order here is the load order, one file per frame. Each name is both the Resources path
	/// under Json/ and the key that Deserialize matches on.
	/// </summary>
	private string[] filesName = new string[] {"Dictionary",
				"AdsNewConfigure",
                "ShopConfig",
                "AdsIdConfigure",
                "Dictionary_France",
                "Dictionary_Germany",
                "Dictionary_Danmark",
                "Dictionary_Sweden",
                "Dictionary_Norway",
                "Dictionary_Finland",
                "DailyDictionary",
                "DailyDictionary_France",
                "DailyDictionary_Germany",
                "DailyDictionary_Danmark",
                "DailyDictionary_Sweden",
                "DailyDictionary_Norway",
                "DailyDictionary_Finland",
                "ExtraWordConfig",
                "DailyLoginCoins"
	};

	[NonSerialized]public List<string> dictionary;
	[NonSerialized] public List<string> dictionary_France;  //法语
	[NonSerialized] public List<string> dictionary_Germany; //德语
	[NonSerialized] public List<string> dictionary_Denmark; //丹麦语
	[NonSerialized] public List<string> dictionary_Sweden; //瑞典
	[NonSerialized] public List<string> dictionary_Norway; //挪威语
	[NonSerialized] public List<string> dictionary_Finland; //芬兰语
	[NonSerialized] public List<string> dailyDic;
	[NonSerialized] public List<string> dailyDic_France;
	[NonSerialized] public List<string> dailyDic_Germany;
	[NonSerialized] public List<string> dailyDic_Denmark;
	[NonSerialized] public List<string> dailyDic_Sweden;
	[NonSerialized] public List<string> dailyDic_Norway;
	[NonSerialized] public List<string> dailyDic_Finland;
	[NonSerialized] public List<int> ExtraWordList;

	[NonSerialized] public ShopConfig mShopConfig;
	[NonSerialized] public List<AdsIdItemConfigure> mAdsIdList;
 
	[NonSerialized] public List<int> DailyLoginCoinsList;

	public AdsConfigure adsConfigure;

	string currentActivityID = string.Empty;

	/// <summary>
	/// Created on first access through Instance. It is a plain class, so anything that needs
	/// coroutines must borrow a MonoBehaviour.
	/// </summary>
	private static JsonManager instance = null; 
	public static JsonManager Instance
	{
		get 
		{
			if (instance == null) 
			{
				instance = new JsonManager();
			}
			return instance; 
		}
	}

	public void Init()
	{
       
       // When the value stored under this key is anything other than "0" (its default when
       // absent), the Firebase user property is set to "0".
       if(PlayerPrefs.GetString("puchased", "0")!="0")
        {
            FirebaseAnalytics.SetUserProperty("purchased", "0");
        }

		// Must be set before initCoroutine runs, because every Resources.Load call builds its path
		// from it.
		JsonPath = "Json/";

		

		Blog.Instance.init ();

        DailyLoginController.init();
		
		// Runs before the coroutine, so the localized language is set before any dictionary is
		// loaded.
		SetDefaultLanguage ();

		// JsonManager is not a MonoBehaviour, so UIManager hosts the coroutine. Init returns
		// before loading finishes; callers wait for mInited.
		UIManager.Instance.StartCoroutine (initCoroutine ());

        if (!FB.IsInitialized)
        {   
            FB.Init(() => { 
				if (FB.IsInitialized)
				{
					FB.ActivateApp();
				}
				else
				{
					Debug.Log("Failed to Initialize the Facebook SDK");
				}
             },null);
        }
        else
        {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
        }
    }
	
	public IEnumerator initCoroutine()
	{
		String data = string.Empty;
		// For the three configs the server can change, the PlayerPrefs copy wins and the bundled
		// asset is used only when that copy is blank. Every other file always comes from
		// Resources.
		for (int i = 0; i < filesName.Length; ++i)
		{
		    if (filesName[i].Equals("AdsNewConfigure"))
            {
                data = PlayerPrefs.GetString(PrefKey_AdsConfigure, string.Empty);
                if (data.IsNullOrEmptyOrWhiteSpace())
                {
                    data = (Resources.Load(JsonPath + filesName[i]) as TextAsset).text;
                }
            }
            else if (filesName[i].Equals("ShopConfig"))
            {
                data = PlayerPrefs.GetString(PrefKey_ShopConfig, string.Empty);
                if (data.IsNullOrEmptyOrWhiteSpace())
                {
                    data = (Resources.Load(JsonPath + filesName[i]) as TextAsset).text;
                }
            }
            else if (filesName[i].Equals("AdsIdConfigure"))
            {
                data = PlayerPrefs.GetString(PrefKey_AdsIdConfigure, string.Empty);
                if (data.IsNullOrEmptyOrWhiteSpace())
                {
                    data = (Resources.Load(JsonPath + filesName[i]) as TextAsset).text;
                }
            }
            else
            {
                data = (Resources.Load(JsonPath + filesName[i]) as TextAsset).text;
            }
			// Yielding an ordinary object makes Unity resume on the next frame, so loading is
			// spread over one frame per file.
			yield return data;	
			
            // Blank data skips parsing, which leaves the target field at its previous value (null
            // on the first run).
            if (!data.IsNullOrEmptyOrWhiteSpace())
            {
                Deserialize(filesName[i], data);
            }
        }

        
        // Runs only after every file has been through Deserialize, so all the dictionary lists are
        // filled by this point.
        DictionaryManager.Instance.InitAllDictionary();

        Resources.UnloadUnusedAssets();
        AdIDItemManager.Instance.init(mAdsIdList);


      // These requests are sent only after the local configs are in place, so the server data
      // arrives on top of them.
      CourseHttpRequestHelper.Instance.AsyncGetWithWebRequest(HttpRequestType.SHOP_CONFIG);
      CourseHttpRequestHelper.Instance.AsyncGetWithWebRequest(HttpRequestType.USER_ID);
        // Set last, so a true value means every file was handled and the managers were
        // initialized.
        mInited = true;
	}

	/// <summary>
	/// Chooses the target field by exact file name. A name with no matching branch is ignored. The
	/// ShopConfig branch also pushes promotion settings at once. During startup shopDevide is still
	/// -1 at that point unless it was set earlier, so the player counts as group A for
	/// promotionUserType.
	/// </summary>
	private void Deserialize(string fileName, string data)
	{
		if (fileName == "Dictionary")
        {
            dictionary = getJsonArray<string>(data);
        }
        else if (fileName == "ShopConfig")
        {
            mShopConfig = JsonUtility.FromJson<ShopConfig>(data);
            SetActivityConfig();
        }
        else if (fileName == "AdsNewConfigure")
        {
            adsConfigure = JsonUtility.FromJson<AdsConfigure>(data);
        }
        else if (fileName == "AdsIdConfigure")
        {
            mAdsIdList = getJsonArray<AdsIdItemConfigure>(data);
        }
		else if (fileName == "Dictionary_France") 
		{
			dictionary_France = getJsonArray<string> (data);
		} 
		else if (fileName == "Dictionary_Germany")
		{
			dictionary_Germany = getJsonArray<string> (data);
		} 
		else if (fileName == "Dictionary_Danmark")
		{
			dictionary_Denmark = getJsonArray<string> (data);
		} 
		else if (fileName == "Dictionary_Sweden")
		{
			dictionary_Sweden = getJsonArray<string> (data);
		} 
		else if (fileName == "Dictionary_Norway")
		{
			dictionary_Norway = getJsonArray<string> (data);
		}
		else if (fileName == "Dictionary_Finland")
		{
			dictionary_Finland = getJsonArray<string> (data);
		} else if (fileName == "ExtraWordConfig")
        {
            ExtraWordList = getJsonArray<int>(data);
        } else if (fileName == "DailyLoginCoins")
        {
            DailyLoginCoinsList = getJsonArray<int>(data);
        }
        else if (fileName == "DailyDictionary")
        {
            dailyDic = getJsonArray<string>(data);
        }
		else if (fileName == "DailyDictionary_France")
		{
			dailyDic_France = getJsonArray<string>(data);
		}
		else if (fileName == "DailyDictionary_Germany")
		{
			dailyDic_Germany = getJsonArray<string>(data);
		}
		else if (fileName == "DailyDictionary_Danmark")
		{
			dailyDic_Denmark = getJsonArray<string>(data);
		}
		else if (fileName == "DailyDictionary_Sweden")
		{
			dailyDic_Sweden = getJsonArray<string>(data);
		}
		else if (fileName == "DailyDictionary_Norway")
		{
			dailyDic_Norway = getJsonArray<string>(data);
		}
		else if (fileName == "DailyDictionary_Finland")
		{
			dailyDic_Finland = getJsonArray<string>(data);
		}
	}


    /// <summary>
    /// 选用JsonUtility解析数据,但由于jsonUtility不能解析List,需要转换一下
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    public List<T> getJsonArray<T>(string json)
    {
        // For example, ["cat","dog"] becomes { "array": ["cat","dog"]}, which JsonUtility fills
        // into Wrapper.array. This only works because the field name matches the "array" key.
        string newJson = "{ \"array\": " + json + "}";
        Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(newJson);
        return wrapper.array;
    }
	
	/// <summary>
	/// A saved language is applied again as stored. With none saved, it is taken from the device
	/// language, and any exception from LanguageBinding falls back to English.
	/// </summary>
	private void SetDefaultLanguage()
	{
		string language = PlayerPrefs.GetString ("Languages", string.Empty);
		
		if (language.IsNullOrEmptyOrWhiteSpace ()) 
		{
            try
            {
                SetLanguage(LanguageBinding.GetCurrentLanguage());
            }
            catch(Exception)
            {
                SaveChangeLanguage ("English");
            }
		}
		else 
		{
			SaveChangeLanguage(language);
		}
	}

    /// <summary>
    /// Maps the saved language name to a fixed code. English, a missing key and any name not listed
    /// here all get 22.
    /// </summary>
    public int GetLanguageIndex()
    {
        switch(PlayerPrefs.GetString("Languages", "English"))
        {
            case "German":
                return 33;
            case "French":
                return 11;
            case "Sweden":
                return 44;
            case "Denmark":
                return 55;
            case "Norway":
                return 66;
            case "Finland":
                return 77;
            default:
                return 22;
        }
    }

	/// <summary>
	/// Contains is ordinal and case-sensitive, and the first match wins. "da-DK" therefore fails
	/// fr, de, en and fi and ends as Denmark, a string containing both "fi" and "sv" becomes
	/// Finland, and an upper-case "FR" falls through to English.
	/// </summary>
	public void SetLanguage(string data)
	{
		if (data != null) 
		{
			if (data.Contains ("fr")) 
			{
				SaveChangeLanguage ("French");
			}
			else if (data.Contains ("de")) 
			{
				SaveChangeLanguage ("German");
			}
			else if (data.Contains ("en")) 
			{
				SaveChangeLanguage ("English");
			}
			else if (data.Contains ("fi")) 
			{
				SaveChangeLanguage ("Finland");
			}
			else if (data.Contains ("da")) {
				SaveChangeLanguage ("Denmark");
			}
			else if (data.Contains ("sv")) 
			{
				SaveChangeLanguage ("Sweden");
			}
			else if (data.Contains ("nb")) 
			{
				SaveChangeLanguage ("Norway");
			}
			else 
			{
				SaveChangeLanguage ("English");
			}
		}
		else 
		{
			SaveChangeLanguage ("English");
		}
	}
	
	/// <summary>
	/// Saves the name first and then applies the value read back from PlayerPrefs, so the stored
	/// and active languages stay the same.
	/// </summary>
	private void SaveChangeLanguage(string languageName)
	{
		PlayerPrefs.SetString ("Languages", languageName);	
		ChangeLanguage (PlayerPrefs.GetString ("Languages"));
	}
	
	/// <summary>
	/// Turns the stored name into a two-letter code for LocalizedLanguage. Unknown names become
	/// "en".
	/// </summary>
	public void ChangeLanguage (string languageType)
	{
		string langStr = string.Empty;
      
		switch (languageType)
		{
			case "French":
				langStr = "fr";
				break;
			case "German":
				langStr = "de";
				break;
			case "English":
				langStr = "en";
				break;
            case "Denmark":
                langStr = "da";
                break;
            case "Finland":
                langStr = "fi";
                break;
            case "Sweden":
                langStr = "sv";
                break;
            case "Norway":
                langStr = "nb";
                break;
            default:
				langStr = "en";
				break;
		}
		LocalizedLanguage.Instance.Language = langStr;
	}

    /// <summary>
    /// The remote list from the ad config replaces the local one only when it has at least one
    /// entry.
    /// </summary>
    public List<int> getExtraWordList()
    {
        if (adsConfigure != null && adsConfigure.extraWordHints != null && adsConfigure.extraWordHints.Count > 0)
        {
            return adsConfigure.extraWordHints;
        }
        return ExtraWordList;
    }

    /// <summary>
    /// The remote list is used only when it has at least DAILY_LOGIN_MAX_DAY entries. A shorter
    /// list falls back to the local DailyLoginCoins file.
    /// </summary>
    public List<int> getDailyLoginCoinsList()
    {
        if (adsConfigure != null && adsConfigure.dailyLoginCoins != null && adsConfigure.dailyLoginCoins.Count >= DailyLoginController.DAILY_LOGIN_MAX_DAY)
        {
            return adsConfigure.dailyLoginCoins;
        }
        return DailyLoginCoinsList;
    }

    /// <summary>
    /// Builds the fallback product ID string. Group B (shopDevide &gt; 0) gets the a2_ set, and
    /// group A or an unassigned player (0 or -1) gets the a1_ set. The promotion activity IDs are
    /// then appended, so group A starts "a1_coin400|a1_coin1000|…|a_removeads|" followed by the
    /// activity IDs.
    /// </summary>
    public String getLocalProductID()
    {
        String result = string.Empty;
        string ID_CONCAT_KEY = "|";
        if (shopDevide > 0)
        {
            result = "a2_coin240"+ ID_CONCAT_KEY + "a2_coin720" + ID_CONCAT_KEY + "a2_coin1340" + ID_CONCAT_KEY 
                + "a2_coin2940" + ID_CONCAT_KEY +  "a2_coin6240" + ID_CONCAT_KEY + "a2_activity" + ID_CONCAT_KEY + "a_removeads";
        }
        else
        {
            result = "a1_coin400" + ID_CONCAT_KEY + "a1_coin1000" + ID_CONCAT_KEY + "a1_coin3200" + ID_CONCAT_KEY
                +  "a1_coin5000" + ID_CONCAT_KEY + "a1_coin16000" + ID_CONCAT_KEY + "a1_activity" + ID_CONCAT_KEY + "a_removeads";
        }

        List<string> listActivity = new List<string>() { PromotionsManager.Instance.ActivityIDRemoveAD,
        PromotionsManager.Instance.ActivityIDCoinsP1_1, PromotionsManager.Instance.ActivityIDCoinsP1_2};
        listActivity.AddRange(PromotionsManager.Instance.ActivityIDCoinsP2);

        String activityString = string.Join(ID_CONCAT_KEY, listActivity.ToArray());

        result = result + ID_CONCAT_KEY + activityString;

        return result;
    }
    //  shop config
    
    public void SetActivityConfig()
    {
        if(mShopConfig != null)
        {
            PromotionsManager.Instance.paidUserPromotionCD = mShopConfig.activityCD;

            PromotionsManager.Instance.dayInterval = mShopConfig.dayLoginCD;

            PromotionsManager.Instance.levelInterval = mShopConfig.levelCD;

            PromotionsManager.Instance.IsBeforeShop = mShopConfig.activityBeforeShop == 1;

            PromotionsManager.Instance.IsAfterAd = mShopConfig.activityAfterAd == 1;

            PromotionsManager.Instance.IsAfterLevel = mShopConfig.activityAfterLevel == 1;

            PromotionsManager.Instance.IsAfterLogin = mShopConfig.activityAfterLogin == 1;

            PromotionsManager.Instance.IsPaidUser = AdsManager.getPaidPlayer();
            PromotionsManager.Instance.IsAdRemoved = AdsManager.getBuyNoAds();

            bool needPromotion = false;

            // promotionUserType 1 targets only group B, 2 targets group A and unassigned players,
            // 3 or more targets everyone, and 0 or negative targets no one.
            if (mShopConfig.promotionUserType == 1)
            {
                needPromotion = (shopDevide > 0) ? true : false;
            }
            else if (mShopConfig.promotionUserType == 2)
            {
                needPromotion = (shopDevide <= 0) ? true : false;
            }
            else if (mShopConfig.promotionUserType >= 3)
            {
                needPromotion = true;
            }
            else
            {
                 needPromotion = false;
            } 

            Debug.Log("need promotion " + needPromotion.ToString());

            PromotionsManager.Instance.needPromotionForUser = needPromotion;
            PromotionsManager.Instance.needNewPopUpPromotion = needPromotion;
        }
    }

    /// <summary>
    /// Caches the value read from PlayerPrefs. While the cache is empty it reads PlayerPrefs again
    /// on every get. The setter updates the stored value and the cache together.
    /// </summary>
    public string CurrentActivityID
    {
        get
        {
            if (string.IsNullOrEmpty(currentActivityID))
            {
                currentActivityID = PlayerPrefs.GetString(Pref_CurrentActivityID, string.Empty);
            }
            return currentActivityID;
        }
        set
        {
            PlayerPrefs.SetString(Pref_CurrentActivityID, value);
            currentActivityID = value;
        }
    }

    /// <summary>
    /// Searches activitiesA for both shop groups, which matches the IDs LoadShopConfig registers.
    /// It returns null when there is no config, no current ID, or no match.
    /// </summary>
    public ProductActivityInfo getActivityProductInfo()
    {
        ProductActivityInfo info = null;

        if (mShopConfig == null || string.IsNullOrEmpty(CurrentActivityID))
        {
            return null;
        }

        info = mShopConfig.activitiesA.Find(x => x.ProductID.Equals(CurrentActivityID));

 
        return info;
    }

    public List<ProductItemInfo> getProductItemList()
    {
        if (mShopConfig == null)
        {
            return null;
        }

        // An unassigned player (-1) gets productA, the same as group A.
        return (shopDevide > 0) ? mShopConfig.productB : mShopConfig.productA;
    }

    /// <summary>
    /// Linear search of the player's group list for the first exact ProductID match. It returns
    /// null when nothing matches.
    /// </summary>
    public ProductItemInfo getProductItemInfo(string productId)
    {
        ProductItemInfo info = null;

        if (mShopConfig == null)
        {
            return null;
        }

        List<ProductItemInfo> infoList = (shopDevide > 0) ? mShopConfig.productB : mShopConfig.productA;

        if (infoList != null && infoList.Count > 0)
        {
            foreach (ProductItemInfo item in infoList)
            {
                if (item.ProductID == productId)
                {
                    info = item;
                    break;
                }
            }

        }

        return info;
    }

    public static int SHOP_DEC_INDEX = 58;
    public static int COINS_UNIT_INDEX = 59;

    static List<string> localShopA1 = new List<string>();

    //  shop config
    public static int shopDevide = -1;

    public static bool showNoAds = true;
    public static string NoAdsProductId = "a_removeads";
    public static float NoAdsPrice = 1.99f;

    /// <summary>
    /// 请求界面配置
    /// </summary>
    /// <param name="data"></param>
    public void LoadShopConfig(string data)
    {
        Debug.Log("data:" + data);
        PlayerPrefs.SetString(PrefKey_ShopConfig, data);
        mShopConfig = JsonUtility.FromJson<ShopConfig>(data);
        if (mShopConfig == null)
        {
            // When parsing gives nothing, billing starts with the hard-coded IDs from
            // getLocalProductID.
            requestLocalProductData();
            return;
        }
        shopDevide = PlayerPrefs.GetInt("shopDevide", -1);
        // The group is drawn only once per install and then reused from PlayerPrefs.
        if (shopDevide == -1)
        {
            int weightA = 5;
            int weightB = 5;
            // The 5/5 default is replaced only when the remote weights sum to more than zero, and
            // each negative weight keeps its default of 5. For example, weightA -2 and weightB 4
            // give weights of 5 and 4.
            if(mShopConfig.weightA + mShopConfig.weightB > 0)
            {
                if(mShopConfig.weightA >= 0)
                {
                    weightA = mShopConfig.weightA;
                }
                if(mShopConfig.weightB >= 0)
                {
                    weightB = mShopConfig.weightB;
                }
            }
            // Int Range excludes its maximum. With weights 3 and 7 it draws 0–9, where 0–2 map to
            // group 0 and 3–9 to group 1, giving 30%/70%.
            shopDevide = UnityEngine.Random.Range(0, weightA + weightB);
            shopDevide = (shopDevide < weightA) ? 0 : 1;
            PlayerPrefs.SetInt("shopDevide", shopDevide);
            PlayerPrefs.Save();
        }
        // Runs again now that shopDevide holds the real group, so promotionUserType is judged
        // against it.
        SetActivityConfig();

        String localProdId = string.Empty;
        StringBuilder productIDbuilder = new StringBuilder();
        string ID_CONCAT_KEY = "|";
        
        // Each ID is followed by "|". With products x and y, activity z and NoAdsId n, the result
        // is "x|y|z||n".
        if(shopDevide < 1)
        {
            foreach (ProductItemInfo item in mShopConfig.productA)
            {
                productIDbuilder.Append(item.ProductID);
                productIDbuilder.Append(ID_CONCAT_KEY);
            }

            foreach (ProductActivityInfo item in mShopConfig.activitiesA)
            {
                productIDbuilder.Append(item.ProductID);
                productIDbuilder.Append(ID_CONCAT_KEY);
            }
        }
        else
        {
            foreach (ProductItemInfo item in mShopConfig.productB)
            {
                productIDbuilder.Append(item.ProductID);
                productIDbuilder.Append(ID_CONCAT_KEY);
            }

            foreach (ProductActivityInfo item in mShopConfig.activitiesA)
            {
                productIDbuilder.Append(item.ProductID);
                productIDbuilder.Append(ID_CONCAT_KEY);
            }
        }
        
        if(!string.IsNullOrEmpty(mShopConfig.NoAdsId))
        {
            productIDbuilder.Append(ID_CONCAT_KEY);
            productIDbuilder.Append(mShopConfig.NoAdsId);
        }


        localProdId = productIDbuilder.ToString();

        // The string is empty only when the config lists no products, no activities and no
        // NoAdsId. In that case the hard-coded IDs are used.
        if (!string.IsNullOrEmpty(localProdId))
        {
            // 初始化
            GoogleZendatoIABManager.Instance.init(localProdId);
        }
        else
        {
            requestLocalProductData();
        }
    }

    /// <summary>
    /// 无法从服务器拉去配置时，设置默认商品
    /// </summary>
    public void requestLocalProductData()
    {
        String localProdId = this.getLocalProductID();
        GoogleZendatoIABManager.Instance.init(localProdId);
    }

    /// <summary>
    /// 设置商店广告列表
    /// </summary>
    /// <param name="data"></param>
    public void LoadAdsIdConfig(string data)
    {
        // The raw string is saved first so initCoroutine prefers it next launch. The ad-ID manager
        // is re-initialized only when parsing returns a list.
        PlayerPrefs.SetString(PrefKey_AdsIdConfigure, data);
        mAdsIdList = getJsonArray<AdsIdItemConfigure>(data);
        if (mAdsIdList == null)
        {
            return;
        }
        AdIDItemManager.Instance.init(mAdsIdList);
    }

    /// <summary>
    /// The remote price is used only when it is above 0.01. A missing or zero price keeps the 1.99
    /// default.
    /// </summary>
    public float getNoAdsPrice()
    {
        float result = NoAdsPrice;

        if(mShopConfig != null)
        {
            if (mShopConfig.NoAdsPrice > 0.01f)
            {
                result = mShopConfig.NoAdsPrice;
            }
        }

        return result;
    }

    public string getNoAdsProductId()
    {
        string result = NoAdsProductId;

        if (mShopConfig != null)
        {
            if (!mShopConfig.NoAdsId.IsNullOrEmpty())
            {
                result = mShopConfig.NoAdsId;
            }
        }

        return result;
    }

    /// <summary>
    /// Once a shop config is loaded, its showNoAds value alone decides the result. The static
    /// default applies only when there is no config.
    /// </summary>
    public bool needShowNoAds()
    {
        bool result = showNoAds;

        if (mShopConfig != null)
        {
            result = mShopConfig.showNoAds > 0;
        }

        return result;
    }

    /// <summary>
    /// Defaults to 10 without an ad config. With a config, its value is returned as is, including
    /// 0.
    /// </summary>
    public int getWeightBAdmob()
    {
        int result = 10;

        if (Instance.adsConfigure != null)
        {
            result = Instance.adsConfigure.weightB_AdMob;
        }

        return result;
    }

    public int getWeightBFB()
    {
        int result = 0;

        if (Instance.adsConfigure != null)
        {
            result = Instance.adsConfigure.weightB_FB;
        }

        return result;
    }

    /// <summary>
    /// Serializable is required for JsonUtility to fill the generic list inside this type.
    /// </summary>
    [Serializable]
    private class Wrapper<T>
    {
        public List<T> array;
    }
}
