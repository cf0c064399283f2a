/*
 * Runs the loading screen. Start launches LoadAssets, which first loads the play, main and
 * level-select screens. Only after all three report back does it start the fifteen pop-up loads.
 * Every completion increments loadedCount, which Update turns into a progress bar fill each frame.
 * Once all 18 are loaded, JsonManager is ready and 1.2 s have passed, Update either shows the
 * language pop-up or leaves for the first screen and destroys the launcher. A country looked up
 * from a web request on the first run feeds the language pop-up check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using Firebase.Analytics;
using UnityEngine.Events;
using System;
using System.Net;
using System.IO;
using LitJson;
using UnityEngine.UI;

public class Luancher : MonoBehaviour
{
    float lastTime;
    public static Luancher instance;
    public bool needJump = false;
    /// <summary>
    /// Incremented by each load callback; the expected total is 3 core screens plus 15 pop-ups, 18
    /// in all.
    /// </summary>
    private int loadedCount = 0;
    public GameObject progressContainer;
    public GameObject progressObj;
    private Image progressImg;
    /// <summary>
    /// Frames spent in each loading phase; each counter drives the easing for its own segment of
    /// the bar.
    /// </summary>
    private int progressCount0 = 0, progressCount1 = 0, progressCount2 = 0;
    private float loadingStratTime;
    private static string PrefName_LaunchAlready = "PrefName_LaunchAlready";
    private static string PrefName_NeedLoadingProgress = "PrefName_NeedLoadingProgress";
    private float waitTime = 1.2f;
    private static string Pref_LanguageSelected = "Pref_LanguageSelected";

    void Awake ()
    {
        instance = this;
        lastTime = Time.time;
        loadedCount = 0;
        progressImg = progressObj.GetComponent<Image> ();
        progressImg.fillAmount = 0;
        progressCount0 = 0;
        progressCount1 = 0;
        progressCount2 = 0;
    }

    IEnumerator LoadAssets ()
    {
        // The country is requested only while none is saved, so the lookup happens until one
        // answer has been stored.
        if (string.IsNullOrEmpty (PlayerPrefs.GetString ("country", null)))
        {
            AsyncGetWithWebRequest ("http://geoip.example");
        }
        StartCoroutine (UIManager.Instance.LoadAtlasAsync (delegate { }));
        //加载 playUI
        StartCoroutine (UIManager.Instance.LoadUIAsync
            ("PlayUI", delegate
            {
                // Besides storing the PlayUI reference, this preloads the cell and letter pools,
                // then hides PlayUI until the launcher opens a screen.
                UIManager.Instance.PlayTF = UIManager.Instance.DicUI
                    [UIManager.Instance.PlayUIName];
                GameLevelController.Instance.nextWord = PlayerPrefs.GetString ("nextword", string.Empty);
                CellPoolManager.Instance.preLoad (10);
                LetterTextPoolManager.Instance.preLoad (5);
                ++loadedCount;
                UIManager.Instance.PlayTF.gameObject.SetActive (false);
                PromotionsManager.Instance.OnApplicationLaunch ();
            }, UIManager.Instance.CanvasTrans));

        StartCoroutine (UIManager.Instance.LoadUIAsync
            ("MainUI", delegate
            {
                UIManager.Instance.MainTF = UIManager.Instance.DicUI
                    [UIManager.Instance.MainUIName];
                ++loadedCount;
            }, UIManager.Instance.CanvasTrans)); //加载 mainUI

        StartCoroutine (UIManager.Instance.LoadUIAsync
            ("LevelSelectUI", delegate
            {
                UIManager.Instance.LevelSelectTF = UIManager.Instance.DicUI
                    [UIManager.Instance.LevelSelectUIUIIName];
                ++loadedCount;
            }, UIManager.Instance.CanvasTrans)); //加载 levelSele

        // Pop-ups are loaded only after the three core screens; while loadedCount is below 3, the
        // bar stays in its first two phases.
        while (loadedCount < 3)
        {
            yield return null;
        }

        StartCoroutine (UIManager.Instance.LoadUIAsync
            ("PopUpFreeTipUI",
                delegate { ++loadedCount; }, UIManager.Instance.Canvas1Trans));

        StartCoroutine (UIManager.Instance.LoadUIAsync
            ("PopUpPlaySettingUI",
                delegate { ++loadedCount; }, UIManager.Instance.Canvas1Trans));
        StartCoroutine (UIManager.Instance.LoadUIAsync
            ("PopUpMainSettingUI",
                delegate { ++loadedCount; }, UIManager.Instance.Canvas1Trans));
        StartCoroutine (UIManager.Instance.LoadUIAsync
            ("PopUpMainLanguageUI",
                delegate { ++loadedCount; }, UIManager.Instance.Canvas1Trans));
        StartCoroutine (UIManager.Instance.LoadUIAsync
            ("PopupStarsUI",
                delegate { ++loadedCount; }, UIManager.Instance.Canvas1Trans));
        StartCoroutine (UIManager.Instance.LoadUIAsync
            ("PopUpShopUI",
                delegate { ++loadedCount; }, UIManager.Instance.Canvas1Trans));
        StartCoroutine (UIManager.Instance.LoadUIAsync
            ("PopUpPromoteActivityUI",
                delegate { ++loadedCount; }, UIManager.Instance.Canvas1Trans));

        StartCoroutine (UIManager.Instance.LoadUIAsync
             ("PopUpAdsUI",
                 delegate { ++loadedCount; }, UIManager.Instance.Canvas1Trans));
        StartCoroutine (UIManager.Instance.LoadUIAsync
            ("PopUpFreeHintsUI",
                delegate { ++loadedCount; }, UIManager.Instance.Canvas1Trans));
        StartCoroutine (UIManager.Instance.LoadUIAsync
            ("PopUpExtraWordUI",
                delegate { ++loadedCount; }, UIManager.Instance.Canvas1Trans));
        StartCoroutine (UIManager.Instance.LoadUIAsync
            ("PopUpAdsVideoUI",
                delegate { ++loadedCount; }, UIManager.Instance.Canvas1Trans));
        StartCoroutine (UIManager.Instance.LoadUIAsync
            ("PopUpLoadingUI",
                delegate { ++loadedCount; }, UIManager.Instance.Canvas1Trans));
        StartCoroutine (UIManager.Instance.LoadUIAsync
            ("PopupLevelPassUI",
                delegate { ++loadedCount; }, UIManager.Instance.Canvas1Trans));

        StartCoroutine (UIManager.Instance.LoadUIAsync
            ("PopUpDailyRewardUI",
                delegate { ++loadedCount; }, UIManager.Instance.Canvas1Trans));
        StartCoroutine (UIManager.Instance.LoadUIAsync
            ("PopUpShopFixUI",
                delegate { ++loadedCount; }, UIManager.Instance.Canvas1Trans));
    }

    // Use this for initialization
    void Start ()
    {
        loadingStratTime = Time.time;
        FirebaseAnalytics.LogEvent ("game_start");
        StartCoroutine (LoadAssets ());
    }

    private void Update ()
    {
        UpdateProgress (loadedCount);
        float deltaTime = Time.time - loadingStratTime;
        // Once needJump is set, later frames neither show the pop-up again nor leave the launcher;
        // leaving then waits for gotoNectPage, which is public.
        if (loadedCount == 18 && JsonManager.Instance.mInited && deltaTime > waitTime)
        {
            if (checkNeedPopLanguageSetting ())
            {
                needJump = true;
                UIManager.Instance.Show ("PopUpMainLanguageUI");
            }
            else
            {
                if (!needJump)
                {
                    gotoNectPage ();
                }
            }
        }
    }

    /// <summary>
    /// Opens the first screen, then deactivates and destroys the launcher so Update stops running.
    /// </summary>
    public void gotoNectPage ()
    {
        intentToStart ();
        this.gameObject.SetActive (false);
        Destroy (this.gameObject);
    }

    private void UpdateProgress (int loadCount)
    {
        // Fills the bar in three eased segments out of 15. The first core load covers 1/15, the
        // other core loads 6/15, and the pop-ups 9/15. For example, one frame into the second
        // phase the fill is (1 + 6 * 0.2) / 15, about 0.147.
        float pro = ((float) loadCount) / 15.0f;
        if (loadCount < 2)
        {
            ++progressCount0;
            pro = 1 * GetStepProgress (0.5f, progressCount0) / 15.0f;
        }
        else if (loadCount < 5)
        {
            ++progressCount1;
            pro = (1 + 6 * GetStepProgress (0.8f, progressCount1)) / 15.0f;
        }
        else if (loadCount < 16)
        {
            ++progressCount2;
            pro = (7 + 9 * GetStepProgress (0.9f, progressCount2)) / 15.0f;
        }
        else
        {
            pro = 1.0f;
        }
        progressImg.fillAmount = pro;
    }

    /// <summary>
    /// Returns 1 - step^count, which approaches 1 as frames pass; step 0.5 after 3 frames gives
    /// 0.875. Step is first clamped to [0.01, 0.99].
    /// </summary>
    float GetStepProgress (float step, int count)
    {
        step = Math.Min (0.99f, Math.Max (0.01f, step));
        double p = 1 - Math.Pow (step, count);
        return (float) p;
    }

    private void intentToStart ()
    {
        float needDelta = Time.time - loadingStratTime;
        if (needDelta < 0)
        {
            PlayerPrefs.SetInt (PrefName_NeedLoadingProgress, 1);
        }
        else
        {
            PlayerPrefs.SetInt (PrefName_NeedLoadingProgress, 0);
        }

        // On the first launch, or while the saved max level is below 2, the player goes straight
        // to PlayUI; otherwise to the main screen. Marking the launch here makes only the first
        // run take the PlayUI path through the first condition.
        if (PlayerPrefs.GetInt (PrefName_LaunchAlready, 0) == 0 || GameLevelController.getMaxLevel () < 2)
        {
            PlayUI playUI = ((PlayUI) UIManager.Instance.PlayTF);
            playUI.Show ();
            PlayerPrefs.SetInt (PrefName_LaunchAlready, 1);
        }
        else
        {
            UIManager.Instance.Show (UIManager.Instance.MainUIName);
        }
    }

    void InitMianUIAndPlayUIPos ()
    {
        MainUI tmpMainUI = ((MainUI) UIManager.Instance.MainTF);
        RectTransform mtf = tmpMainUI.gameObject.GetComponent<RectTransform> ();
        // Puts the main screen back at the origin with zero size delta when it was left offset
        // sideways.
        if (mtf.anchoredPosition3D.x != 0)
        {
            mtf.anchoredPosition3D = Vector3.zero;
            mtf.sizeDelta = new Vector2 (0.0f, 0.0f);
        }
    }

    public void AsyncGetWithWebRequest (string url)
    {
        HttpWebRequest req = (HttpWebRequest) WebRequest.Create (new Uri (url));
        // The response arrives on a background callback, not on Unity's main thread.
        req.BeginGetResponse (
            new AsyncCallback (CountryReadCallback), req);
    }

    void CountryReadCallback (IAsyncResult asynchronousResult)
    {
        // PlayerPrefs must be used on the main thread, so the response is read inside an action
        // queued for the main thread.
        UIManager.Instance.AddActionNeedRunInMainThread (() =>
        {
            var httpWebRequest = (HttpWebRequest) asynchronousResult.AsyncState;
            HttpWebResponse webResponse;
            try
            {
                webResponse = (HttpWebResponse) httpWebRequest.EndGetResponse (asynchronousResult);
            }
            catch (WebException)
            {
                // No answer: the country stays unknown, and no language pop-up follows from it.
                return;
            }

            using (StreamReader sr = new StreamReader (webResponse.GetResponseStream ()))
            {
                string responeseResult = sr.ReadToEnd ();
                Console.WriteLine (responeseResult);
                //以下为解析代码：
                JsonData jsondata = JsonMapper.ToObject (responeseResult);
                // The country is saved only when the JSON has a countryName field; otherwise a
                // later launch requests it again.
                if (jsondata.ContainsKey ("countryName"))
                    PlayerPrefs.SetString ("country", jsondata["countryName"].ToString ());
            }
        });
    }

    bool checkNeedPopLanguageSetting ()
    {
        if (PlayerPrefs.GetInt (Pref_LanguageSelected, 0) != 0) //如果显示过，则after这次起动以后之后都无需显示选择界面
        {
            return false;
        }

        bool pop = false;
        string country = PlayerPrefs.GetString ("country", string.Empty);
        string language = PlayerPrefs.GetString ("Languages", string.Empty);
        Debug.Log ("country " + country + " language " + language);
        // Returns without setting the shown flag, so the check is repeated until both country and
        // language are known.
        if (string.IsNullOrEmpty (country) || string.IsNullOrEmpty (language))
        {
            return false;
        }

        Dictionary<string, string> suportLanDict = LanguageConfig.suportLanDict;
        // Shows the pop-up when the country is listed and its mapped language differs from the
        // saved one. A country that isn't listed never triggers the pop-up.
        if (suportLanDict.ContainsKey (country))
        {
            if (suportLanDict[country] != language)
            {
                UIManager.Instance.Show ("PopUpMainLanguageUI");
                pop = true;
            }
        }

        // 更新弹出的状态标记
        PlayerPrefs.SetInt (Pref_LanguageSelected, 1);
        return pop;
    }
}
