/*
 * Handles Android in-app purchases through a Java activity reached via JNI. The singleton's first
 * access joins the key parts and calls the activity's Init with the local product ID; after that,
 * purchase and consume calls are forwarded to the activity. Completed purchases come back through
 * dealOrder, which checks a per-order PlayerPrefs marker, verifies the RSA signature over the
 * original JSON and consumes the order. It then queues the UI and coin reward onto the main-thread
 * action queue and sends price-based revenue to analytics and the purchase report. Prices come
 * from ObtainPrice, which searches the JsonManager config before falling back to the shop UI's
 * local prices.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using System.Text;
using Firebase.Analytics;
using Facebook.Unity;

public class GoogleZendatoIABManager
{
    /// <summary>
    /// The constructor is private, so the only instance comes from Instance, and building it runs
    /// init at once, so the first Instance access already calls into the Android activity.
    /// </summary>
    private GoogleZendatoIABManager()
    {
        init(JsonManager.Instance.getLocalProductID());
    }

    private static GoogleZendatoIABManager instance = null;
    /// <summary>
    /// Created on the first get and reused afterwards; Verify also reads the key parts through this
    /// property.
    /// </summary>
    public static GoogleZendatoIABManager Instance
    {
        get
        {
            if (instance == null)
                instance = new GoogleZendatoIABManager();
            return instance;
        }
    }

    public bool inited = false;

    private int purchase_time = 0;

    public List<GoogleZendatoIABSkuDetails> skuDetailList = new List<GoogleZendatoIABSkuDetails>();
    /// <summary>
    /// The parts are joined with '+' between them both for the Java side in init and for decoding
    /// in Verify, e.g. parts "A", "B", "C" become "A+B+C".
    /// </summary>
    public String[] publicKeys = {"YOUR_RSA_PUBLIC_KEY_PART_1",
           "YOUR_RSA_PUBLIC_KEY_PART_2",
            "YOUR_RSA_PUBLIC_KEY_PART_3",
            "YOUR_RSA_PUBLIC_KEY_PART_4"};
    private AndroidJavaObject androidObj;
    /// <summary>
    /// Decoded key bytes, filled by the first Verify call and reused by every later one.
    /// </summary>
    private byte[] publicKey;

    public void init(String productId)
    {
        // Replace the string below with the RSA key for this app.
        StringBuilder tmpStrbuild = new StringBuilder(publicKeys[0]);
        for (int i = 1; i < publicKeys.Length; i++)
        {
            tmpStrbuild.Append('+');
            tmpStrbuild.Append(publicKeys[i]);
        }
        // The current Unity activity is kept in androidObj, so consume and purchase only work once
        // init has run.
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        androidObj = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        androidObj.Call("Init", tmpStrbuild.ToString(), productId);
    }

    /// <summary>
    /// Consumes by order ID only; dealOrder calls it on every path, including repeated and failed
    /// orders.
    /// </summary>
    private void consume(GoogleZendatoIABPurchase purchase)
    {
        androidObj.Call("consume", purchase.orderId);
    }

    public void purchase(String sku, String extreData)
    {
        androidObj.Call("iabPurchase", sku, extreData);
    }


    /// <summary>
    /// Only clears the flag; nothing in this class sets it back to true.
    /// </summary>
    public void waitInit()
    {
        inited = false;
    }

    static System.Action nd;

    /// <summary>
    /// Marker values stored under the order ID: 0 means unseen, 1 verified and rewarded, 2 failed
    /// verification.
    /// </summary>
    public void dealOrder(GoogleZendatoIABPurchase purchase)
    {
        // Any nonzero marker means the order was already handled, so it is only consumed again,
        // with no second reward or analytics event when the same order is delivered twice.
        if (PlayerPrefs.GetInt(purchase.orderId, 0) != 0)
        {
            this.consume(purchase);
            return;
        }

        // The JSON is hashed as UTF-8 bytes, so it must be exactly the signed text; a signature
        // that is not valid Base64 throws out of dealOrder before any marker is written.
        bool result = this.Verify(purchase.orignalJson, purchase.signature);

        if (result)
        {
            // The marker is written before the reward is queued, so a redelivery of this order
            // takes the early return above.
            PlayerPrefs.SetInt(purchase.orderId, 1);
            this.consume(purchase);

            //主线程执行
            UIManager.Instance.AddActionNeedRunInMainThread(() =>
            {
                // Shop and promotion popups close only when this sku is the one the shop UI
                // recorded as being bought.
                if (PopUpShopUI.Buy_ProductID == purchase.sku)
                {

                    UIManager.Instance.Hide(UIManager.Instance.ShopUIName);

                    //支付成功简单处理
                    UIManager.Instance.Hide(UIManager.Instance.PopUpPromoteActivityUIName);

                }

                AdsManager.Instance.ClearAds();
                
                // Two skus count as ad removal: the plain no-ads sku only sets the flags, while
                // the promotion remove-ad sku also grants its coin reward when that reward is
                // positive.
                if (purchase.sku.Equals(JsonManager.Instance.getNoAdsProductId())||
                    purchase.sku.Equals(PromotionsManager.Instance.ActivityIDRemoveAD))
                {
                    AdsManager.setBuyNoAds();
                    AdsManager.setPaidPlayer();

                    if (purchase.sku.Equals(PromotionsManager.Instance.ActivityIDRemoveAD))
                    {

                        int reward = PopUpShopUI.GetReward(purchase.sku);
                        if (reward > 0)
                        {
                            if (UIManager.Instance.CoinsScript() != null)
                            {
                                UIManager.Instance.CoinsScript().PlayGetCoinsEct(reward);
                            }
                            else
                            {
                                // Without a coin display the reward goes straight into the stored
                                // balance, e.g. 120 coins plus a reward of 50 stores 170.
                                CurrencyController.setCoins(CurrencyController.getCoins() + reward);
                            }
                        }
                    }
                }
                else
                {
                    // Every other sku grants its reward without a positive check and marks the
                    // player as paid.
                    int reward = PopUpShopUI.GetReward(purchase.sku);
                    AdsManager.setPaidPlayer();

                    //简单动画
                    if (UIManager.Instance.CoinsScript() != null)
                    {
                        UIManager.Instance.CoinsScript().PlayGetCoinsEct(reward);
                    }
                    else
                    {
                        CurrencyController.setCoins(CurrencyController.getCoins() + reward);
                    }
                }

                // Runs for every verified sku, after the ads and reward handling above.
                PromotionsManager.Instance.OnPurchaseFinish(purchase.sku);

            });


            //更新购买的内购信息
            Blog.Instance.buy += ObtainPrice(purchase.sku);
            // The report is built now on the calling thread, possibly before the queued reward has
            // run, which is why formatBlogStruct computes coin_after instead of reading it.
            uploadBuyBlog(purchase.sku);
            // Keeps a running total of rounded prices, e.g. purchases priced 5 and then 10 leave
            // 15.
            PlayerPrefs.SetInt("purstate", (PlayerPrefs.GetInt("purstate", 0) + ObtainPrice(purchase.sku)));

            //更新firebase
            if (PlayerPrefs.GetString("puchased", "0") == "0")
            {
                FirebaseAnalytics.SetUserProperty("purchased", "1");
            }

            //更新AF firebase  FB多次购买
            PlayerPrefs.SetInt("purchase_time", PlayerPrefs.GetInt("purchase_time", 0) + 1);
            // Persisted purchase counter; on the third verified purchase it reads 3, and the
            // Facebook event becomes "purchased3".
            this.purchase_time = PlayerPrefs.GetInt("purchase_time", 0);

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add(LogHelper.AF_CURRENCY, "USD");
            // Revenue is the rounded integer price labelled USD, whatever the device currency is.
            dic.Add(LogHelper.AF_REVENUE, ObtainPrice(purchase.sku).ToString());
            AppsFlyer.trackRichEvent(LogHelper.AF_PURCHASE, dic);

            //FB
            if (FB.IsInitialized)
            {
                // Facebook events are skipped when the SDK is not initialized, and nothing here
                // sends them later.
                FB.LogPurchase(
                   (float)ObtainPrice(purchase.sku),
                   null,
                   null);
                FB.LogAppEvent("purchased" + this.purchase_time, (float)ObtainPrice(purchase.sku), null);
            }


            LogHelper.LogKeyValueDic(LogHelper.EVENT_BUY, LogHelper.EVENT_BUY, LogHelper.BUY_SUCCESS);
        }
        else  ///从状态3 转移至状态2  已经消除，未付款
        {
            LogHelper.LogKeyValueDic(LogHelper.EVENT_BUY, LogHelper.EVENT_BUY, LogHelper.BUY_FAILED);

            UIManager.Instance.AddActionNeedRunInMainThread(() =>
            {
                UIManager.Instance.Hide("PopUpLoadingUI");
            });

            // A failed order is marked 2 and consumed without any reward, so any later delivery of
            // it only hits the early return.
            PlayerPrefs.SetInt(purchase.orderId, 2);
            this.consume(purchase);
        }
    }

    /// <summary>
    /// 获取当前设备的货币代号
    /// </summary>
    /// <returns>货币的代号</returns>
    private string GetLocalCurrencyCode()
    {
        // Reads the currency code of the device's default locale through
        // java.util.Locale.getDefault and java.util.Currency.getInstance.
        AndroidJavaClass localeClass = new AndroidJavaClass("java.util.Locale");
        //Locale.getDefault()
        AndroidJavaObject defaultLocale = localeClass.CallStatic<AndroidJavaObject>("getDefault");
        //Currency.getInstance(locale)
        AndroidJavaClass currencyClass = new AndroidJavaClass("java.util.Currency");
        AndroidJavaObject currencyObject = currencyClass.CallStatic<AndroidJavaObject>("getInstance", defaultLocale);

        string currencyCode = currencyObject.Call<string>("getCurrencyCode");

        return currencyCode;
    }

    /// <summary>
    /// 计算价格
    /// </summary>
    /// <param name="productId"></param>
    /// <returns></returns>
    private int ObtainPrice(string productId)
    {
        // Lookup order: the no-ads sku, then the activity product, then the regular product list,
        // and the local shop price last.
        int itemPrice = 0;

        //无广
        if (productId.Equals(JsonManager.Instance.getNoAdsProductId()))
        {
            // Adding 0.5 before the cast rounds to the nearest whole number, e.g. 2.99 becomes
            // 3.49 and then 3.
            return (int)(JsonManager.Instance.getNoAdsPrice() + 0.5f);
        }

        if (JsonManager.Instance.mShopConfig != null)
        {

            var activityInfo = JsonManager.Instance.getActivityProductInfo();

            //是活动商品
            if (activityInfo != null && activityInfo.ProductID == productId)
            {
                itemPrice = (int)(JsonManager.Instance.getActivityProductInfo().Price + 0.5f);
            }
            else
            {
                //看是不是普通商品
                List<ProductItemInfo> items = JsonManager.Instance.getProductItemList();
                if (items != null)
                {
                    for (int i = 0; i < items.Count; ++i)
                    {
                        if (items[i].ProductID == productId)
                        {
                            itemPrice = (int)(items[i].Price + 0.5f);
                            break;
                        }
                    }
                }
            }
        }

        // Zero means no config entry matched or the price rounded down to 0 (below 0.5), so the
        // shop UI's local price is used instead.
        if (itemPrice == 0)
        {
            itemPrice = PopUpShopUI.getLocalPrice(productId);
        }

        return itemPrice;
    }

    private bool Verify(string data, String signture)
    {
        if (this.publicKey == null)
        {
            // Same join as init; the result is decoded only once because publicKey is cached.
            StringBuilder tmpStrbuild = new StringBuilder(Instance.publicKeys[0]);
            for (int i = 1; i < Instance.publicKeys.Length; i++)
            {
                tmpStrbuild.Append('+');
                tmpStrbuild.Append(Instance.publicKeys[i]);
            }
            this.publicKey = Convert.FromBase64String(tmpStrbuild.ToString());
        }

        return this.VerifySignature_2048_Bit_PKCS1_v1_5(Encoding.UTF8.GetBytes(data), Convert.FromBase64String(signture), publicKey);
    }

    private RSAParameters GetRsaParameters_2048_Bit_PKCS1_v1_5(byte[] publicKey)
    {
        RSAParameters rsaParameters = new RSAParameters();

        // Fixed offsets: the key bytes must hold at least 294 bytes (291 + 3), or the copy loops
        // throw IndexOutOfRangeException; the modulus is bytes 33 to 288 and the exponent bytes
        // 291 to 293.
        int modulusStart = 33;
        int modulusLength = 256;
        int exponentStart = 291;
        int exponentLength = 3;

        byte[] modulus = new byte[modulusLength];
        for (int i = 0; i < modulusLength; i++)
            modulus[i] = publicKey[modulusStart + i];

        byte[] exponent = new byte[exponentLength];
        for (int i = 0; i < exponentLength; i++)
            exponent[i] = publicKey[exponentStart + i];

        rsaParameters.Modulus = modulus;
        rsaParameters.Exponent = exponent;

        return rsaParameters;
    }

    private bool VerifySignature_2048_Bit_PKCS1_v1_5(byte[] data, byte[] signature, byte[] publicKey)
    {
        // The SHA-1 digest is computed here, and the deformatter checks it against a PKCS#1 v1.5
        // signature, so the algorithm name set below must stay SHA1 to match.
        SHA1 sha1 = SHA1.Create();
        byte[] hash = sha1.ComputeHash(data);

        RSAParameters rsaParameters = GetRsaParameters_2048_Bit_PKCS1_v1_5(publicKey);

        RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(2048); //2048 bit
        // Importing the parameters replaces the key that the constructor generated, leaving only
        // the modulus and exponent from the stored key.
        rsa.ImportParameters(rsaParameters);

        RSAPKCS1SignatureDeformatter rsaDeformatter = new RSAPKCS1SignatureDeformatter(rsa);
        rsaDeformatter.SetHashAlgorithm("SHA1");

        // A wrong signature returns false here rather than throwing.
        return rsaDeformatter.VerifySignature(hash, signature);
    }

    private BuyReportStruct formatBlogStruct(string productId)
    {
        BuyReportStruct bin = new BuyReportStruct();
        bin.userid = PlayerPrefs.GetString("user_id", "0");
        bin.package_name = Application.identifier;
        bin.device_id = SystemInfo.deviceUniqueIdentifier;
        bin.classify = PlayerPrefs.GetInt("usertype", 0);
        bin.country = PlayerPrefs.GetString("country");
        bin.platform = "android";
        bin.version_code = Application.version;
        bin.model_type = SystemInfo.deviceModel;
        bin.appsflyer_id = AppsFlyer.getAppsFlyerId();
        bin.ads_plan = AdsManager.divideType;
        bin.language = PlayerPrefs.GetString("Languages");
        bin.qid = PlayerPrefs.GetString("qidlang" + JsonManager.Instance.GetLanguageIndex(), "0");
        // Daily levels are reported as -1; otherwise the current level number is sent.
        bin.level = GameLevelController.Instance.mIsDaily ? -1 : GameLevelController.getCurLevel(false);
        bin.buy = ObtainPrice(productId);
        bin.sku_id = productId;
        bin.coin_before = CurrencyController.getCoins();
        // Predicted balance after the reward, e.g. 200 coins and a reward of 100 report 300.
        bin.coin_after = CurrencyController.getCoins() + PopUpShopUI.GetReward(productId);
        return bin;
    }

    public void uploadBuyBlog(string productId)
    {
        // Any exception while building or sending the report is caught and logged, so dealOrder
        // still goes on to its Firebase, AppsFlyer and Facebook events.
        try
        {
            BuyReportStruct s = formatBlogStruct(productId);
            Blog.Instance.uploadBuyBlog(s);
        }
        catch (Exception e)
        {
            Debug.Log("uploadBuyBlog  exception,  " + e.Message);
        }
    }
}
