/*
 * Collects per-level gameplay, ad, purchase and device counters in one lazily created shared
 * instance and sends them as JSON rows to a stats server. Game code fills the public fields during
 * play. upload then copies more values from PlayerPrefs and other controllers, writes the fields
 * into one JSON object under the form key row, posts it, and calls init and ad_init to reset the
 * counters. Purchase and daily-reward reports serialize a struct instead, and go through a Unity
 * coroutine or the same HttpWebRequest chain. Network results arrive on background threads, so
 * follow-up work is handed to UIManager to run on the main thread. Every upload is skipped when
 * the cached country is cn or contains china.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Net;
using System.Text;
using System.IO;
using System;
using UnityEngine.Networking;
using Facebook.Unity;

public class Blog
{
    /// <summary>
    /// Set on the first read of Instance, whose getter takes no lock.
    /// </summary>
    private static Blog _instance;
    public int level;
    public int attempt;
    public int hint;
    public int time;
    public int hint_left;
	public int buy;
	public int ad; 
    public int star;
	public string game_language =string.Empty;
    public int isNewLevel1;
	public int notEnoughHint;
	public int leveltype = 1;
	public string country = string.Empty;
	public int shuffle;
    /// <summary>
    /// upload derives time from these as (int)(endtime - begintime), so 12.4 and 57.9 give 45.
    /// </summary>
    public float begintime;
    public float endtime;

    public float pressbegintime;
    public float pressendtime;
    
	public int classify;
	public int quittime;
	public int justInter;
	public string qid = string.Empty;
	/// <summary>
	/// Stays -1 until upload copies AdsManager.divideType into it.
	/// </summary>
	public int ads_plan = -1;
	public string AttributionData = string.Empty;
	public int purstate;
	public string version_code = string.Empty;
    public int click_inter=0;
    public int click_inter_2=0;
    public int click_banner=0;
    public int click_banner_2=0;
    public int click_reward=0;
    public int click_native_start=0;
    public int click_native_leave=0;
    public int click_native_result=0;
    public int show_banner=0;

    public int click_reward_2=0;
    public int show_native_start=0;
    public int show_native_leave=0;
    public int show_native_result=0;
	public int click_buy=0;
	public int extraword=0;
    public int show_gift=0;
    public int buy_gift = 0;
	public int extra_hint= 0;
	public int extra_coin=0;
    public string platform = string.Empty;
    public string ModelType = string.Empty;
    public string device_id = string.Empty;
    public string appsflyer_id = string.Empty;
	public int coin_left_begin=0;
	public int coin_left_end=0;
	public long userid=0;

	/// <summary>
	/// Post and PostDailyReward store their latest request here. The callbacks work on the request
	/// carried in AsyncState, not on this field.
	/// </summary>
	private System.Net.HttpWebRequest req;

    /// <summary>
    /// updatePlayTime subtracts these. init resets last_pause_time but not last_start_time.
    /// </summary>
    public float last_start_time;
    public float last_pause_time;
    public int has_bonus_word;
    public int bonus_word_len;
    public int word_count;
    public int real_play_time;
	public int is_daily_puzzle=0;
	public string daily_puzzle_id = string.Empty;

	public int catch_bee_num=0;
    public static Blog Instance
    {
        get
        {
            if (_instance==null)
            {
                _instance=new Blog();
            }
            return _instance;
        }
    }
    /// <summary>
    /// Clears the ad click and show counters and the purchase state, in memory and in the stored
    /// purstate key. upload calls it right after init.
    /// </summary>
    public void ad_init()
    {
        click_inter=0;
        click_inter_2=0;
        click_banner=0;
        click_reward=0;
        click_reward_2=0;
        click_native_start=0;
        click_native_leave=0;
        click_native_result=0;
        click_banner_2=0;
        show_banner=0;
        show_native_start=0;
        show_native_leave=0;
        show_native_result = 0;
        purstate = 0;
        PlayerPrefs.SetInt("purstate", 0);
    }
    /// <summary>
    /// Resets the per-level counters and records the current coin balance, so upload can report it
    /// beside coin_left_end. Ad counters are left to ad_init.
    /// </summary>
    public   void init()
    {
        level=0;
        attempt=0;
        hint=0;
        time=0;
		buy=0;
		ad=0;
        star = 0;
        begintime=0;
        endtime=0;
        pressbegintime=0;
        pressendtime=0;
		isNewLevel1=0;
		notEnoughHint=0;
		leveltype = 1;
		quittime = 0;
		coin_left_begin = CurrencyController.getCoins();
		justInter = 0;
		shuffle = 0;
		click_buy=0;
		extraword=0;
        buy_gift = 0;

        show_gift = 0;
		extra_hint= 0;
		extra_coin=0;
        last_pause_time = 0;
		real_play_time = 0;
        has_bonus_word = 0;
        bonus_word_len = 0;
        word_count = 0;
		is_daily_puzzle = 0;
		daily_puzzle_id = string.Empty;
		catch_bee_num = 0;
		// A null default with IsNullOrEmpty treats a missing key and a stored empty string alike.
		// In both cases an asynchronous lookup starts, and country keeps its old value until
		// CountryReadCallback sets it.
		if (string.IsNullOrEmpty(PlayerPrefs.GetString ("country", null))) {
			AsyncGetWithWebRequest ("http://geoip.example");
		}else
		{
			country= PlayerPrefs.GetString("country");
		}
    }
	public string getCountryCode(){
		return country;
	}
    public void updatePlayTime()
    {
        // The cast truncates toward zero: start 30.0 and pause 95.7 give 65. If last_start_time
        // was never set it is 0, and the result is the whole time since startup.
        real_play_time = (int)(last_pause_time - last_start_time);
    }
	/// <summary>
	/// Builds a form body and starts the chain Post → PostRequest → BlogReadCallback. With a null
	/// dictionary the request is created but never started, so nothing is sent.
	/// </summary>
	public void Post(string url,Dictionary<string, string> dic = null)
	{
		req = (HttpWebRequest)WebRequest.Create(url);
		req.Method = "POST";
		
		req.ContentType = "application/x-www-form-urlencoded";
		if (dic!=null) {
			StringBuilder sb = new StringBuilder();
			int i = 0;
			// Pairs are joined as key=value with '&' and the values form-encoded, so {"row": json}
			// becomes the body row=%7B...%7D.
			foreach (KeyValuePair<string, string> pair in dic) {
				if (i > 0) {
					sb.Append ("&");
				}
				// Only the value is encoded. Keys go in as given, so they must already be
				// URL-safe.
				sb.AppendFormat ("{0}={1}", pair.Key, WebUtility.UrlEncode (pair.Value));
				i++;
			}
			byte[] data = Encoding.UTF8.GetBytes (sb.ToString ());
			// ContentLength must be set before the stream is opened and must equal the bytes
			// PostRequest writes.
			req.ContentLength = data.Length;
			// The body bytes go with this request to PostRequest, which writes them once the
			// request stream opens.
			req.BeginGetRequestStream (result => PostRequest (result, data), req);
		}
	}

    /// <summary>
    /// Builds the body the same way as Post, but the chain ends in DailyRewardReadCallback, which
    /// only logs.
    /// </summary>
    public void PostDailyReward(string url, Dictionary<string, string> dic = null)
    {
        req = (HttpWebRequest)WebRequest.Create(url);
        req.Method = "POST";

        req.ContentType = "application/x-www-form-urlencoded";
        if (dic != null)
        {
            StringBuilder sb = new StringBuilder();
            int i = 0;
            foreach (KeyValuePair<string, string> pair in dic)
            {
                if (i > 0)
                {
                    sb.Append("&");
                }
                sb.AppendFormat("{0}={1}", pair.Key, WebUtility.UrlEncode(pair.Value));
                i++;
            }
            byte[] data = Encoding.UTF8.GetBytes(sb.ToString());
            req.ContentLength = data.Length;
            req.BeginGetRequestStream(result => PostDailyRewardRequest(result, data), req);
        }
    }
     /// <summary>
     /// Runs on a worker thread. The body is read there, and the success check is queued to the
     /// main thread.
     /// </summary>
     void DailyRewardReadCallback (IAsyncResult asynchronousResult)
    {
        HttpWebRequest myRequest = (HttpWebRequest)asynchronousResult.AsyncState;
        HttpWebResponse myResponse;
        try
        {
            myResponse = (HttpWebResponse)myRequest.EndGetResponse(asynchronousResult);
        }
        catch (WebException)
        {
            // The stats server is unreachable or answered an error: the row is dropped.
            return;
        }
        using (StreamReader httpwebStreamReader = new StreamReader(myResponse.GetResponseStream()))
        {
            string resultString = httpwebStreamReader.ReadToEnd();
            Debug.Log("DailyRewardReadCallback  str = " + resultString);

            UIManager.Instance.AddActionNeedRunInMainThread(() =>
            {
                // A body containing "ok" and "0" anywhere passes, for example
                // {"status":"ok","code":0}.
                if (resultString.Contains("ok") && resultString.Contains("0"))
                {
                    Debug.Log("DailyRewardReadCallback  success");
                }
            });
        }
    }
     /// <summary>
     /// Writes the body and closes the stream before BeginGetResponse, so the request is complete
     /// when the response is asked for.
     /// </summary>
     void PostDailyRewardRequest(IAsyncResult asynchronousResult, byte[] data)
    {
        HttpWebRequest myRequest = (HttpWebRequest)asynchronousResult.AsyncState;
        Stream newStream;
        try
        {
            newStream = myRequest.EndGetRequestStream(asynchronousResult);
        }
        catch (WebException)
        {
            // If the request stream can't be opened, the report is dropped without any log.
            return;
        }

        newStream.Write(data, 0, data.Length);
        newStream.Close();
        myRequest.BeginGetResponse(new AsyncCallback(DailyRewardReadCallback), myRequest);
    }


    /// <summary>
    /// A coroutine, so it only runs when started through StartCoroutine, as uploadBuyBlog does on
    /// UIManager. AddField form-encodes each pair, and the using block disposes the request after
    /// it finishes.
    /// </summary>
    public IEnumerator PostBlog(string url,Dictionary<string, string> dic) {
		WWWForm form = new WWWForm();
		
		if (dic!=null) {
			
			foreach (KeyValuePair<string, string> pair in dic) {
				form.AddField(pair.Key,pair.Value);
			}
		}
		using (UnityWebRequest www = UnityWebRequest.Post(url, form))
		{
			// The coroutine pauses here and resumes once the request has finished or failed.
			// Failures are only logged.
			yield return www.Send();
			
			if (www.isNetworkError || www.isHttpError )
			{
				Debug.Log("PostBlog error, ~~ " +www.error);
			}
			else {
				Debug.Log("PostBlog  Form upload complete!");
			}
		}
		
		
		
	}
	
	/// <summary>
	/// The same steps as PostDailyRewardRequest, but the response goes to BlogReadCallback.
	/// </summary>
	void PostRequest (IAsyncResult asynchronousResult, byte[] data)
	{
		HttpWebRequest myRequest = (HttpWebRequest)asynchronousResult.AsyncState;
		Stream newStream;
		try {
			newStream = myRequest.EndGetRequestStream (asynchronousResult);
		} catch (WebException) {
			return;
		}
		
		
		
		
		
		
		newStream.Write (data, 0, data.Length);
		newStream.Close ();
		
		
		myRequest.BeginGetResponse (new AsyncCallback (BlogReadCallback), myRequest);
	}
    /// <summary>
    /// Reads the response on the worker thread. The Facebook SDK call is queued to the main thread.
    /// </summary>
    void BlogReadCallback (IAsyncResult asynchronousResult)
    {
		HttpWebRequest myRequest = (HttpWebRequest)asynchronousResult.AsyncState;
		HttpWebResponse myResponse;
		try {
			myResponse = (HttpWebResponse)myRequest.EndGetResponse (asynchronousResult);
		} catch (WebException) {
			// The stats server is unreachable or answered an error: the row is dropped.
			return;
		}
		using (StreamReader httpwebStreamReader = new StreamReader (myResponse.GetResponseStream ())) {
			string resultString = httpwebStreamReader.ReadToEnd ();
			
			UIManager.Instance.AddActionNeedRunInMainThread (() => {
				if (resultString.Contains ("ok") && resultString.Contains ("0")) {
					//log fail.
					if (Facebook.Unity.FB.IsInitialized) {
						FB.LogAppEvent ("logfail", 0f);
					}
				}
			});
		}
    }
	/// <summary>
	/// A plain GET with no body. new Uri throws on a malformed string before any request is made.
	/// </summary>
	public void  AsyncGetWithWebRequest(string url) {
		HttpWebRequest http = (HttpWebRequest)WebRequest.Create(new Uri(url));
		http.BeginGetResponse (new AsyncCallback(CountryReadCallback), http);
		
	}
	/// <summary>
	/// Unlike the other callbacks, EndGetResponse and the body read happen inside the queued
	/// action, so the whole response is handled on the main thread.
	/// </summary>
	void CountryReadCallback (IAsyncResult asynchronousResult)
	{
		UIManager.Instance.AddActionNeedRunInMainThread (() => {
			HttpWebRequest myRequest = (HttpWebRequest)asynchronousResult.AsyncState;
			HttpWebResponse myResponse;
			try {
				myResponse = (HttpWebResponse)myRequest.EndGetResponse (asynchronousResult);
			} catch (WebException) {
				// No answer: the country stays unknown until a later launch asks again.
				return;
			}
			using (StreamReader httpwebStreamReader = new StreamReader (myResponse.GetResponseStream ())) {
				string resultString = httpwebStreamReader.ReadToEnd ();
				Console.WriteLine (resultString);
				JsonData root = JsonMapper.ToObject (resultString);
				// The response must be a JSON object; a countryName field in it is cached, so
				// init skips the lookup on later runs.
				if (root.ContainsKey ("countryName"))
					PlayerPrefs.SetString ("country", root ["countryName"].ToString ());
				
				// Re-reads from PlayerPrefs, so when the response had no countryName, country
				// becomes the cached value or the empty default.
				country = PlayerPrefs.GetString ("country");
			}
		});
	}

	/// <summary>
	/// Serializes the struct with JsonUtility and posts it through the PostBlog coroutine hosted on
	/// UIManager. A null struct returns early.
	/// </summary>
	public  void uploadBuyBlog(BuyReportStruct data){
		if (data==null) {
			return;
		}
		// Compared in lower case, so "CN" and "China" both stop the upload. While country is still
		// empty, uploads go ahead.
		if(country.ToLower().Equals("cn")||country.ToLower().Contains("china"))
		{
			return;
		}
		string row = JsonUtility.ToJson (data);
		
		Debug.Log ("uploadBuyBlog, str =" + row);
		if (!string.IsNullOrEmpty (row)) {
			Dictionary<string, string> dic = new Dictionary<string, string> ();
			
			dic.Add ("row", row);
			UIManager.Instance.StartCoroutine (PostBlog ("http://stats.example/wordcourse/buyreport", dic));
		}
	}

    /// <summary>
    /// Follows the same filters as uploadBuyBlog, but sends through the HttpWebRequest chain
    /// instead of a coroutine.
    /// </summary>
    public void uploadDailyReward(DailyRewardStruct dailyRewardStruct)
    {
        if (dailyRewardStruct == null)
        {
            return;
        }
        if (country.ToLower().Equals("cn") || country.ToLower().Contains("china"))
        {
            return;
        }
        string row = JsonUtility.ToJson(dailyRewardStruct);

        Debug.Log("uploadDailyReward, str =" + row);
        if (!string.IsNullOrEmpty(row))
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();

            dic.Add("row", row);
            PostDailyReward("http://stats.example/wordcourse/insertdaily", dic);
        }
    }

    /// <summary>
    /// Logs a firstquit analytics event once per install, guarded by a stored flag. It then
    /// refreshes level, applies the country filter, and sends a row only for daily play or when
    /// level has reached the maximum.
    /// </summary>
    public void upload(bool isDaily)
    {
		// The event uses the level field as it stands before getCurLevel refreshes it below.
		if (PlayerPrefs.GetInt ("firstquit", 0) == 0) {
			PlayerPrefs.SetInt ("firstquit", 1);
			Firebase.Analytics.FirebaseAnalytics.LogEvent("firstquit:" + level);
		}
        level = GameLevelController.getCurLevel(false);
        if (country.ToLower().Equals("cn")||country.ToLower().Contains("china"))
        {
            return;
        }
        // For a non-daily call with max level 120 and current level 80 nothing is sent. init is
        // not called, so the counters keep adding up until a later call passes this check.
        if (isDaily == true || (isDaily == false && level >= GameLevelController.getMaxLevel()))
        {
            JsonWriter writer = new JsonWriter();
            time= (int)(endtime - begintime);
			if (GameLevelController.IsLastShowAds) {
				justInter = 1;
			} else {
				justInter = 0;
			}
			// Flagged only past level 3 and when PlayUI reports the next big level.
			if (PlayUI.IsNextBigLevel&&GameLevelController.getCurLevel(false)>3)
			{
				Instance.isNewLevel1 = 1;
			}
			else
			{
				Instance.isNewLevel1 = 0;
			}

			coin_left_end = CurrencyController.getCoins();
			classify = PlayerPrefs.GetInt("usertype", 0);
			// TryParse leaves userid at 0 when the stored id isn't a number.
			long.TryParse(PlayerPrefs.GetString("user_id", "0"),out userid);
			game_language = PlayerPrefs.GetString("Languages");
			country = PlayerPrefs.GetString("country");
			quittime = PlayerPrefs.GetInt("quittime", 0);
			purstate = PlayerPrefs.GetInt("purstate",0);
			ads_plan = AdsManager.divideType;
			version_code = Application.version;
            device_id = SystemInfo.deviceUniqueIdentifier;
            appsflyer_id = AppsFlyer.getAppsFlyerId();
            qid = PlayerPrefs.GetString("qidlang" + JsonManager.Instance.GetLanguageIndex(),"0");
            // Truncated to whole seconds before updatePlayTime uses it.
            last_pause_time = (int)Time.time;
            updatePlayTime();
            platform = "android";
            ModelType = SystemInfo.deviceModel;
			// Some JSON names differ from the field names: attempt is written as try,
			// game_language as language, version_code as VersionCode and platform as Platform.
			writer.WriteObjectStart();
			writer.WritePropertyName("classify");
			writer.Write(classify);
			writer.WritePropertyName("language");
			writer.Write(game_language);
			writer.WritePropertyName("country");
			writer.Write(country);
			writer.WritePropertyName("userid");
			writer.Write(userid);
			writer.WritePropertyName("level");
			writer.Write(level);
			writer.WritePropertyName("try");
			writer.Write(attempt);
			writer.WritePropertyName("hint");
			writer.Write(hint);
			writer.WritePropertyName("time");
			writer.Write(time);
			writer.WritePropertyName("play_time");
			writer.Write(real_play_time);
			writer.WritePropertyName("coin_left_begin");
			writer.Write(coin_left_begin);
			writer.WritePropertyName("coin_left_end");
			writer.Write(coin_left_end);
			writer.WritePropertyName("ad");
			writer.Write(ad);
			writer.WritePropertyName("buy");
			writer.Write(buy);
			writer.WritePropertyName("star");
			writer.Write(star);
			writer.WritePropertyName("isNewLevel1");
			writer.Write(isNewLevel1);
			writer.WritePropertyName("notEnoughHint");
			writer.Write(notEnoughHint);
			writer.WritePropertyName("justInter");
			writer.Write(justInter);
			writer.WritePropertyName("leveltype");
			writer.Write(leveltype);
			writer.WritePropertyName("quittime");
			writer.Write(quittime);
			writer.WritePropertyName("shuffle");
			writer.Write(shuffle);
			writer.WritePropertyName("purstate");
			writer.Write(purstate);
			writer.WritePropertyName("ads_plan");
			writer.Write(ads_plan);
			writer.WritePropertyName("VersionCode");
			writer.Write(version_code);
			writer.WritePropertyName("click_inter");
			writer.Write(click_inter);
			writer.WritePropertyName("qid");
			writer.Write(qid);

			writer.WritePropertyName("Platform");
			writer.Write(platform);
			writer.WritePropertyName("ModelType");
			writer.Write(ModelType);
			writer.WritePropertyName("device_id");
			writer.Write(device_id);
			writer.WritePropertyName("appsflyer_id");
			writer.Write(appsflyer_id);

			writer.WritePropertyName("click_banner");
			writer.Write(click_banner);
			writer.WritePropertyName("click_reward");
			writer.Write(click_reward);
            writer.WritePropertyName("click_native_start");
            writer.Write(click_native_start);
            writer.WritePropertyName("click_native_leave");
            writer.Write(click_native_leave);
            writer.WritePropertyName("click_native_result");
            writer.Write(click_native_result);
            writer.WritePropertyName("show_banner");
            writer.Write(show_banner);

            writer.WritePropertyName("show_native_start");
            writer.Write(show_native_start);
            writer.WritePropertyName("show_native_leave");
            writer.Write(show_native_leave);
            writer.WritePropertyName("show_native_result");
            writer.Write(show_native_result);
			writer.WritePropertyName("click_buy");
			writer.Write(click_buy);
			writer.WritePropertyName("extraword");
			writer.Write(extraword);
		
			writer.WritePropertyName("click_inter_2");
			writer.Write(click_inter_2);
			writer.WritePropertyName("click_reward_2");
			writer.Write(click_reward_2);
			writer.WritePropertyName("click_banner_2");
			writer.Write(click_banner_2);

			writer.WritePropertyName("buy_gift");
			writer.Write(buy_gift);
			writer.WritePropertyName("show_gift");
			writer.Write(show_gift);
			writer.WritePropertyName("extra_coin");
			writer.Write(extra_coin);
			
			writer.WritePropertyName("word_count");
			writer.Write(word_count);
			writer.WritePropertyName("has_bonus_word");
			writer.Write(has_bonus_word);
			writer.WritePropertyName("bonus_word_len");
			writer.Write(bonus_word_len);
			writer.WritePropertyName("is_daily_puzzle");
			writer.Write(is_daily_puzzle);
			writer.WritePropertyName("daily_puzzle_id");
			writer.Write(daily_puzzle_id);
			writer.WritePropertyName("catch_bee_num");
			writer.Write(catch_bee_num);
			writer.WriteObjectEnd();

			// The JSON text becomes the value of the single form key row.
			string row = writer.ToString();
			
			Dictionary<string, string> dic = new Dictionary<string, string> ();
			
			dic.Add ("row", row);
			// The app event is logged before the post, whether or not the post later succeeds.
			if (Facebook.Unity.FB.IsInitialized) {
				FB.LogAppEvent ("log", 0f);
			}
			Post("http://stats.example/wordcourse/insertlog", dic);
			

            // Post has already encoded the body into bytes, so resetting the fields here doesn't
            // change what is sent. init may also start a new country lookup if none is cached.
            init();
            ad_init();
        }
    }
}
