/*
 * Sends the game's GET requests to the course service and turns each reply into game state.
 * AsyncGetWithWebRequest builds a URL for one request type and passes it to StartHttpWebRequest,
 * which reads the body on a response thread and gives it to that type's callback. Each callback
 * cuts the object after "data" out of the body with getData. Callbacks that act on the reply queue
 * that work through UIManager.AddActionNeedRunInMainThread. The user-id reply replaces the shared
 * uid and then sends the ad-config, problem, daily-problem and shop-fix requests, which put
 * uid.user_id in their URLs.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;

using Facebook.Unity;
using Firebase.Analytics;
using Newtonsoft.Json;

using UnityEngine;

public class CourseHttpRequestHelper
{
    /// <summary>
    /// Prefix of the PlayerPrefs key that holds the last daily question id. A language number is
    /// appended, so language 3 uses the key "PrefKey_DailyQID3".
    /// </summary>
    public static string PrefKey_DailyQID = "PrefKey_DailyQID";

    /// <summary>
    /// Created on first access through Instance. The constructor is private, so Instance is the
    /// only way to get an object.
    /// </summary>
    private static CourseHttpRequestHelper instance;
    /// <summary>
    /// Identity sent in request URLs. The constructor loads it from PlayerPrefs, and
    /// UserIDReadCallback replaces the whole object on the main thread.
    /// </summary>
    public UserIDStruct uid = new UserIDStruct();

    public static CourseHttpRequestHelper Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CourseHttpRequestHelper();
            }
            return instance;
        }
    }

    /// <summary>
    /// Restores the saved identity so requests can run before a new USER_ID reply arrives. With
    /// nothing saved, utype is 0 and user_id is empty, so both problem requests return early.
    /// </summary>
    private CourseHttpRequestHelper()
    {
        if (uid != null)
        {
            uid.utype = PlayerPrefs.GetInt("usertype", 0);
            uid.user_id = PlayerPrefs.GetString("user_id", string.Empty);
        }
    }

    /// <summary>
    /// Starts one request and returns at once; the result arrives later in the matching callback.
    /// Only SHOP_FIX_FINISH reads args, and it reads args[1], so callers of that type pass at least
    /// two arguments.
    /// </summary>
    public void AsyncGetWithWebRequest(HttpRequestType type, params object[] args)
    {
        switch (type)
        {
            case HttpRequestType.AD_NEW_CONFIGURE:
                {
                    String url = "https://service.example/wordcourse/getnewconfig?os=android";
                    String countryCode = Blog.Instance.getCountryCode();
                    String languageCode = getLanguageCode();

                    // Country and language are lowercased before they are appended, so "US" and
                    // "EN" are sent as "us" and "en".
                    url = url + "&uid=" + uid.user_id + "&device_id=" + SystemInfo.deviceUniqueIdentifier + "&version=" + Application.version + "&country=" + countryCode.ToLower() + "&language=" + languageCode.ToLower();


                    Debug.Log("AD_NEW_CONFIGURE, url = " + url);
                    var request = (HttpWebRequest)WebRequest.Create(new Uri(url));
                    StartHttpWebRequest(request, AdNewConfigureReadCallback);
                }
                break;
            case HttpRequestType.USER_ID:
                {
                    // Sends only the device id and the app version, with no uid, because the reply
                    // to this request is what supplies the uid.
                    String url = "https://service.example/wordcourse/insertrow?os=2";
                    url += "&device_id=" + SystemInfo.deviceUniqueIdentifier + "&version=" + Application.version;
                    var request = (HttpWebRequest)WebRequest.Create(new Uri(url));
                    StartHttpWebRequest(request, UserIDReadCallback);
                }
                break;
            case HttpRequestType.GET_PROBLEMS:
                {
                    // Problem requests need a user id. Without one they return without sending
                    // anything. They run again when UserIDReadCallback sends them after the id
                    // arrives.
                    if (uid == null || string.IsNullOrEmpty(uid.user_id))
                    {
                        return;
                    }
                    // level and qid use per-language keys. With language index 2 the URL reads
                    // MaxLevel2 and qidlang2, which default to 0 and "0". ProblemsReadCallback
                    // writes qidlang, so the next request sends the qid from the last reply.
                    string url = "https://service.example/wordcourse/querytable?uid=" + uid.user_id + "&device_id=" + SystemInfo.deviceUniqueIdentifier + "&level=" + PlayerPrefs.GetInt("MaxLevel" + JsonManager.Instance.GetLanguageIndex(), 0) + "&language=" + JsonManager.Instance.GetLanguageIndex() + "&qid=" + PlayerPrefs.GetString("qidlang" + JsonManager.Instance.GetLanguageIndex(), "0");
                    var request = (HttpWebRequest)WebRequest.Create(new Uri(url));
                    // true turns on automatic gzip and deflate decompression for this reply.
                    StartHttpWebRequest(request, ProblemsReadCallback, true);
                    if (FB.IsInitialized)
                    {
                        FB.LogAppEvent("getproblem");
                    }
                }
                break;
            case HttpRequestType.GET_DAILY_PROBLEMS:
                {
                    if (uid == null || string.IsNullOrEmpty(uid.user_id))
                    {
                        return;
                    }
                    // Reads the qid from PrefKey_DailyQID plus the language index instead of
                    // qidlang, so daily and regular problems keep separate positions.
                    string url = "https://service.example/wordcourse/getquestion?uid=" + uid.user_id + "&device_id=" + SystemInfo.deviceUniqueIdentifier + "&level=" + PlayerPrefs.GetInt("MaxLevel" + JsonManager.Instance.GetLanguageIndex(), 0) + "&language=" + JsonManager.Instance.GetLanguageIndex() + "&qid=" + PlayerPrefs.GetString(PrefKey_DailyQID + JsonManager.Instance.GetLanguageIndex(), "0");
                    var request = (HttpWebRequest)WebRequest.Create(new Uri(url));
                    StartHttpWebRequest(request, DailyProblemsReadCallback, true);
                    if (FB.IsInitialized)
                    {
                        FB.LogAppEvent("getdailyproblem");
                    }
                }
                break;
            case HttpRequestType.SHOP_CONFIG:
                {
                    string url = "https://service.example/wordcourse/getconf?ctype=4&os=ios";
                    var request = (HttpWebRequest)WebRequest.Create(new Uri(url));
                    StartHttpWebRequest(request, shopConfigReadCallback);
                }
                break;
            case HttpRequestType.AD_ID_CONFIGURE:
                {
                    String url = "https://service.example/wordcourse/getconf?ctype=7";
                    var request = (HttpWebRequest)WebRequest.Create(new Uri(url));
                    StartHttpWebRequest(request, adIdConfigReadCallback);
                }
                break;
            case HttpRequestType.SHOP_FIX_INFO:
                {
                    string url = "https://service.example/wordcourse/patchlist?uid=" + uid.user_id;
                    var request = (HttpWebRequest)WebRequest.Create(new Uri(url));
                    StartHttpWebRequest(request, FixShopCoinsInfoCallback);
                }
                break;
            case HttpRequestType.SHOP_FIX_FINISH:
                {
                    // NeedFixShopCoinsNum is read when the URL is built, so it must already hold
                    // the amount being reported.
                    string url = "https://service.example/wordcourse/patchreport?uid=" + uid.user_id + "&val=" + UIManager.Instance.NeedFixShopCoinsNum + "&type=" + args[1];
                    var request = (HttpWebRequest)WebRequest.Create(new Uri(url));
                    StartHttpWebRequest(request, FixShopCoinsFinishCallback);
                }
                break;
        }
    }

    /// <summary>
    /// Runs the request asynchronously and calls handler on the response thread, not Unity's main
    /// thread. The handler gets the body text, string.Empty when the async state is not an
    /// HttpWebRequest, or null when the request fails or there is no response stream. Callbacks
    /// treat null as failure.
    /// </summary>
    void StartHttpWebRequest(HttpWebRequest request, Action<String> handler, bool needGZip = false)
    {
                  if (needGZip)
            {
            // Decompression is set before BeginGetResponse, so the reader below receives
            // already-decompressed text.
            request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            }
            // The request is passed as the async state and read back as req. The handler runs on
            // the callback thread, so any Unity work inside it has to be queued to the main
            // thread.
            request.BeginGetResponse (
            (asynchronousResult) =>{
            var req = asynchronousResult.AsyncState as HttpWebRequest;
            if (req == null) {
                if (handler != null) {
                    handler (string.Empty);
                }
                return;
            }
            HttpWebResponse response;
            try {
                // EndGetResponse throws a WebException for non-success statuses, so a response
                // that reaches the reader has a success status.
                response = (HttpWebResponse)req.EndGetResponse (asynchronousResult);
            } catch (WebException) {
                // An error status or a failed connection: the handler's failure path runs.
                if (handler != null) {
                    handler (null);
                }
                return;
            }
            using (var stream = response.GetResponseStream ()) {
                Stream finalStreamToRead = stream;
                if (response.ContentEncoding.ToLower ().Contains ("gzip")) {
                } else if (response.ContentEncoding.ToLower ().Contains ("deflate")) {
                }
                if (finalStreamToRead == null) {
                    Debug.LogError (" get response null " + request.RequestUri.OriginalString);
                    if (handler != null) {
                        handler (null);
                    }
                } else {
                    // The whole body is read into one string before the handler runs.
                    using (var reader = new StreamReader (finalStreamToRead)) {
                        var str = reader.ReadToEnd ();
                        if (handler != null) {
                            handler (str);
                        }
                    }
                }

            }
            }, request);
    }

    /// <summary>
    /// A failed request or a reply with no data object does nothing. Otherwise the extracted object
    /// goes to ShopFixHelper on the main thread.
    /// </summary>
    void FixShopCoinsInfoCallback(string resultString)
    {
        if (resultString == null)
        {
            return;
        }
        Debug.Log("FixShopCoinsInfoCallback " + resultString);

        resultString = getData(resultString);
        if (string.IsNullOrEmpty(resultString))
        {
            return;
        }

        UIManager.Instance.AddActionNeedRunInMainThread(() =>
        {
            ShopFixHelper.Instance.HandleFixInfo(resultString);
        });

    }

    /// <summary>
    /// Only logs the reply and changes no state, whatever the server returns.
    /// </summary>
    void FixShopCoinsFinishCallback(string resultString)
    {
        if (resultString == null)
        {
            return;
        }
        Debug.Log("FixShopCoinsFinishCallback " + resultString);

        resultString = getData(resultString);
        if (string.IsNullOrEmpty(resultString))
        {
            return;
        }
    }

    /// <summary>
    /// A failed request and a reply without a data object both report OnLoadDataFaild to AdsManager
    /// on the main thread.
    /// </summary>
    void AdNewConfigureReadCallback(string resultString)
    {
        if (resultString == null)
        {
            UIManager.Instance.AddActionNeedRunInMainThread(() =>
            {
                AdsManager.Instance.OnLoadDataFaild();
            });
            return;
        }
        resultString = getData(resultString);
        if (string.IsNullOrEmpty(resultString))
        {
            UIManager.Instance.AddActionNeedRunInMainThread(() =>
            {
                AdsManager.Instance.OnLoadDataFaild();
            });
            return;
        }
        UIManager.Instance.AddActionNeedRunInMainThread(() =>
        {
            // The data object holds the real config as an escaped JSON string in content.
            // deleteBackSlash strips the escapes, so content {\"a\":1} becomes {"a":1}.
            var data = JsonUtility.FromJson<AdsHttpDataConfigure>(resultString);
            resultString = deleteBackSlash(data.content);
            AdsManager.Instance.OnLoadDataSuccess(resultString);
        });
    }

    /// <summary>
    /// On failure it falls back to the local product data. That fallback runs on the response
    /// thread, while the success path is queued to the main thread.
    /// </summary>
    void shopConfigReadCallback(string resultString)
    {
        if (resultString == null)
        {
            JsonManager.Instance.requestLocalProductData();
            return;
        }
        resultString = getData(resultString);
        if (string.IsNullOrEmpty(resultString))
        {
            JsonManager.Instance.requestLocalProductData();
            return;
        }
        UIManager.Instance.AddActionNeedRunInMainThread(() =>
        {
            var data = JsonUtility.FromJson<AdsHttpDataConfigure>(resultString);
            resultString = deleteBackSlash(data.content);
            JsonManager.Instance.LoadShopConfig(resultString);
        });
    }

    /// <summary>
    /// On failure it returns without touching the ad-id config.
    /// </summary>
    void adIdConfigReadCallback(string resultString)
    {
        if (resultString == null)
        {
            return;
        }
        resultString = getData(resultString);
        if (string.IsNullOrEmpty(resultString))
        {
            return;
        }
        UIManager.Instance.AddActionNeedRunInMainThread(() =>
        {

            var data = JsonUtility.FromJson<AdsHttpDataConfigure>(resultString);
            resultString = deleteBackSlash(data.content);

            JsonManager.Instance.LoadAdsIdConfig(resultString);
        });
    }

    void UserIDReadCallback(string resultString)
    {
        if (resultString == null)
        {
            return;
        }
        resultString = getData(resultString);
        if (string.IsNullOrEmpty(resultString))
        {
            return;
        }
        UIManager.Instance.AddActionNeedRunInMainThread(() =>
        {
            // Replaces the whole shared uid, including its tag. The identity is saved only when
            // utype is non-zero, so a reply with utype 0 is used in later URLs this session but is
            // not stored.
            uid = JsonUtility.FromJson<UserIDStruct>(resultString);
            if (uid != null && uid.utype != 0)
            {
                PlayerPrefs.SetInt("usertype", uid.utype);
                PlayerPrefs.SetString("user_id", uid.user_id);
                Debug.Log("UserIDReadCallback " + resultString);
            }
            if (uid != null && !string.IsNullOrEmpty(uid.tag))
            {
                try
                {
                    // tag is itself a JSON object. Each key/value pair becomes an analytics user
                    // property, so {"group":"x"} sets group to x. Any parse or conversion failure
                    // is logged to Crashlytics and the properties are skipped.
                    Hashtable hs = JsonConvert.DeserializeObject<Hashtable>(uid.tag);
                    foreach (var key in hs.Keys)
                    {
                        FirebaseAnalytics.SetUserProperty(key.ToString(), hs[key].ToString());
                    }
                }
                catch
                {
                    Fabric.Crashlytics.Crashlytics.Log("tag deserialize faild!");
                }
            }
            // Odd utype selects plan B, even selects plan A: 3 gives B, 2 gives A.
            // Because C# keeps the sign, -3 % 2 is -1, so -3 gives A.
            EnumPlanType planType = uid.utype % 2 == 1 ? EnumPlanType.enumPlanB : EnumPlanType.enumPlanA;
            // AdsManager is initialised before AD_NEW_CONFIGURE is sent, so the config reply,
            // which is queued later, reaches a manager that is already initialised. The four
            // requests below use the uid just received.
            AdsManager.Instance.Init(planType);
            AsyncGetWithWebRequest(HttpRequestType.AD_NEW_CONFIGURE);
            AsyncGetWithWebRequest(HttpRequestType.GET_PROBLEMS);
            AsyncGetWithWebRequest(HttpRequestType.GET_DAILY_PROBLEMS);
            AsyncGetWithWebRequest(HttpRequestType.SHOP_FIX_INFO);
        });
    }

    void ProblemsReadCallback(string resultString)
    {
        if (resultString == null)
        {
            return;
        }
        resultString = getData(resultString);
        if (string.IsNullOrEmpty(resultString))
        {
            return;
        }
        UIManager.Instance.AddActionNeedRunInMainThread(() =>
        {
            var data = JsonUtility.FromJson<ProblemsConfigureStruct>(resultString);
            data.content = deleteBackSlash(data.content);
            // The id of this batch is kept in Blog.qid and in qidlang plus the reply's language,
            // so the next GET_PROBLEMS sends it as qid.
            Blog.Instance.qid = data.qid;
            PlayerPrefs.SetString("qidlang" + data.language, data.qid);
            if (FB.IsInitialized)
            {
                FB.LogAppEvent("getproblem_success");
            }

            var currentDicPref = DictionaryManager.PrefValueEng;

            // Maps the reply's language number to a dictionary pref. Both 22 and any unlisted
            // value select PrefValueEng.
            switch (data.language)
            {
                case 11:
                    {
                        currentDicPref = DictionaryManager.PrefValueFrench;
                        break;
                    }
                case 22:
                    {
                        currentDicPref = DictionaryManager.PrefValueEng;
                        break;
                    }
                case 33:
                    {
                        currentDicPref = DictionaryManager.PrefValueGerman;
                        break;
                    }
                case 44:
                    {
                        currentDicPref = DictionaryManager.PrefValueSweden;
                        break;
                    }
                case 55:
                    {
                        currentDicPref = DictionaryManager.PrefValueDenmark;
                        break;
                    }
                case 66:
                    {
                        currentDicPref = DictionaryManager.PrefValueNorway;
                        break;
                    }
                case 77:
                    {
                        currentDicPref = DictionaryManager.PrefValueFinland;
                        break;
                    }
                default:
                    {
                        currentDicPref = DictionaryManager.PrefValueEng;
                        break;
                    }
            }
            // false marks these as regular problems; DailyProblemsReadCallback passes true.
            DictionaryManager.Instance.DecideUseWhichDictionary(data.content, currentDicPref, false);

        });

    }

    /// <summary>
    /// Same flow as ProblemsReadCallback, except that Blog.qid is left unchanged, the qid is stored
    /// under PrefKey_DailyQID, and the dictionary call gets true.
    /// </summary>
    void DailyProblemsReadCallback(string resultString)
    {
        if (resultString == null)
        {
            return;
        }
        resultString = getData(resultString);
        if (string.IsNullOrEmpty(resultString))
        {
            return;
        }
        UIManager.Instance.AddActionNeedRunInMainThread(() =>
        {
            var data = JsonUtility.FromJson<ProblemsConfigureStruct>(resultString);
            data.content = deleteBackSlash(data.content);
            PlayerPrefs.SetString(PrefKey_DailyQID + data.language, data.qid);
            if (FB.IsInitialized)
            {
                FB.LogAppEvent("getdailyproblem_success");
            }

            var currentDicPref = DictionaryManager.PrefValueEng;
            switch (data.language)
            {
                case 11:
                    {
                        currentDicPref = DictionaryManager.PrefValueFrench;
                        break;
                    }
                case 22:
                    {
                        currentDicPref = DictionaryManager.PrefValueEng;
                        break;
                    }
                case 33:
                    {
                        currentDicPref = DictionaryManager.PrefValueGerman;
                        break;
                    }
                case 44:
                    {
                        currentDicPref = DictionaryManager.PrefValueSweden;
                        break;
                    }
                case 55:
                    {
                        currentDicPref = DictionaryManager.PrefValueDenmark;
                        break;
                    }
                case 66:
                    {
                        currentDicPref = DictionaryManager.PrefValueNorway;
                        break;
                    }
                case 77:
                    {
                        currentDicPref = DictionaryManager.PrefValueFinland;
                        break;
                    }
                default:
                    {
                        currentDicPref = DictionaryManager.PrefValueEng;
                        break;
                    }
            }
            DictionaryManager.Instance.DecideUseWhichDictionary(data.content, currentDicPref, true);

        });
    }

    /// <summary>
    /// Returns the first brace-balanced object after the first "data" in s, or null if there is no
    /// "data", no opening brace after it, or no closing match. Example:
    /// {"code":0,"data":{"a":{"b":1}}} gives {"a":{"b":1}}.
    /// </summary>
    private string getData(string s)
    {
        int dataIndex = s.IndexOf("data");
        if (dataIndex < 0)
        {
            return null;
        }

        s = s.Substring(dataIndex);
        int i = s.IndexOf('{');
        if (i < 0)
        {
            return null;
        }
        s = s.Substring(i + 1);
        StringBuilder sb = new StringBuilder();
        sb.Append('{');
        // n starts at 1 for the brace already appended, and the object ends where n drops back to
        // 0. In the example the inner braces raise n to 2 and back to 1, and the final brace
        // brings it to 0.
        int n = 1;
        for (int j = 0; j < s.Length; j++)
        {
            if (s[j] == '{') n++;
            if (s[j] == '}') n--;
            sb.Append(s[j]);
            if (n == 0)
            {
                return sb.ToString();
            }
        }
        return null;
    }

    /***
     * 将所有的 \ 符号去掉
     * @param s
     * @return
     */
    private string deleteBackSlash(string s)
    {
        // null content becomes an empty string, so callers can pass a missing field.
        if (s == null)
        {
            return string.Empty;
        }
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < s.Length; i++)
        {
            if (s[i] != '\\')
            {
                sb.Append(s[i]);
            }
        }
        return sb.ToString();
    }

    /**
     * 获取用户当前的语言
     * @return
     */
    private string getLanguageCode()
    {

        // A saved "Languages" preference takes precedence. Otherwise the platform binding is
        // asked, and "en" is used if that call throws.
        string localLanguages = PlayerPrefs.GetString("Languages", string.Empty);

        if (localLanguages.IsNullOrEmptyOrWhiteSpace())
        {
            try
            {
                localLanguages = LanguageBinding.GetCurrentLanguage();
            }
            catch (Exception)
            {
                localLanguages = "en";
            }
        }

        return localLanguages;
    }
}
