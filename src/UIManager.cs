/*
 * A persistent singleton that owns the UI panels. DicUI maps panel names to BaseUI instances; it
 * is filled from inspector slots at start and by async loads, and Show, Hide and the popup checks
 * look panels up by name. Update polls timers for banner ads and lock-screen tips, applies one
 * queued visibility batch and one queued main-thread action per frame, and logs a minute event.
 * The pause, resume and quit handlers log the session, reschedule local notifications and trigger
 * daily-login popups and start ads.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; any later copy destroys its own GameObject.
    /// </summary>
    public static UIManager Instance;
    public BaseUI MainTF;
    public BaseUI PlayTF;//核心UI
    public BaseUI ShopTF;
    public BaseUI PlaySettingTF;
    public BaseUI MainSettingTF;
    public BaseUI StarsTF;
    public BaseUI LevelSelectTF;    //选关UI
    public BaseUI FreeTipTF;    //免费test UI
    public BaseUI PopupAdsUITF; //推广APP广告
    public BaseUI PopUpFreeHintsUITF;
    public BaseUI PopUpExtraWordUITF;
    public BaseUI PopUpMainLanguageUITF;
    public BaseUI PopUpDailyRewardUITF;
    public Transform CanvasTrans;
    public Transform Canvas1Trans;
    public SpritesAtlas atlas;

    /// <summary>
    /// Filled from any thread through AddActionNeedRunInMainThread. Update runs at most one action
    /// per frame under the same lock, so a backlog drains over several frames.
    /// </summary>
    public Queue<System.Action> NeedRunInMainThread = new Queue<System.Action>();

    public string MainUIName = "MainUI";
    public string PlayUIName = "PlayUI";
    public string MainSettingUIName = "PopUpMainSettingUI";
    public string PlaySettingUIName = "PopUpPlaySettingUI";
    public string ShopUIName = "PopUpShopUI";
    public string StarsUIName = "PopupStarsUI";
    public string LevelSelectUIUIIName = "LevelSelectUI";
    public string FreeTipUIName = "PopUpFreeTipUI";
    public string PopupAdsUIName = "PopUpAdsUI";
    public string PopUpFreeHintsUIName = "PopUpFreeHintsUI";
    public string PopUpExtraWordUIName = "PopUpExtraWordUI";

    /// <summary>
    /// The loading, level-pass, promote-activity and shop-fix names are not registered by AddDic.
    /// They become keys only once LoadUIAsync stores a panel under them, hence the ContainsKey
    /// checks on them.
    /// </summary>
    public string PopUpLoadingUIName = "PopUpLoadingUI";
    public string PopupLevelPassUIName = "PopupLevelPassUI";
    public string PopupMainLanguageUIName = "PopUpMainLanguageUI";
    public string PopUpDailyRewardUIName = "PopUpDailyRewardUI";
    public string PopUpPromoteActivityUIName = "PopUpPromoteActivityUI";
    public string PopUpShopFixUIName = "PopUpShopFixUI";
    public Dictionary<String, BaseUI> DicUI = new Dictionary<String, BaseUI>();
    public int Wrong_Num = 0;
    public Text TestText;
    public static bool autoAnswer = false;
    public static bool IsPlay = false;

    /// <summary>
    /// Both timers start at 0, so the first banner load comes after 180 s of runtime and the first
    /// tip after 60 s.
    /// </summary>
    private float lastLoadBannerTime = 0;
    private float lastRegistePopUpWindowTime = 0;
    /// <summary>
    /// Each queued dictionary is one batch of objects paired with the active state each should get;
    /// Update applies one batch per frame.
    /// </summary>
    public Queue<Dictionary<GameObject, bool>> delayShowObject = new Queue<Dictionary<GameObject, bool>>();
    /// <summary>
    /// A value of -1 means no pause is recorded; clearNotify resets it to that.
    /// </summary>
    private float LastPauseTime = -1;
    /// <summary>
    /// Day_1min advances this in steps of 60 rather than resetting it, so the event keeps to a
    /// minute grid.
    /// </summary>
    private float Day_beginTime1;//每天的1分钟参数埋点

    public List<LocalizationText> AllLocalText = new List<LocalizationText>();
    bool isPlaying = false;
    private WaitForSeconds waitForLoad = new WaitForSeconds(0.1f);

    public bool IsNeedFixShop = false;
    public int NeedFixShopCoinsNum = 0;
    /// <summary>
    /// Gates the promotion check in PopupDailyLoginUI. It is set when the daily reward shows and
    /// cleared once the promotion login check succeeds.
    /// </summary>
    public bool IsNewDayOrNewAwake = true;

    public static bool IsFrist = true;

    private static string Pref_GameINstallTime = "Pref_StartGameForTheFirstTime";
    public static int DEFAULT_NOTIFY_TO_CD = 24;

    bool RegistedNotify1 = false;
    bool RegistedNotify2 = false;

    void Awake()
    {
        Application.targetFrameRate = 45;

        // Runs before the singleton check, so every instance does it. If progress is stored under
        // MaxLevel1, 2 or 3, the seven per-language files are deleted and those keys zeroed, so
        // later launches skip this block.
        if (UnityEngine.PlayerPrefs.GetInt("MaxLevel1", 0) != 0 || UnityEngine.PlayerPrefs.GetInt("MaxLevel2", 0) != 0 || UnityEngine.PlayerPrefs.GetInt("MaxLevel3", 0) != 0)
        {
            System.IO.File.Delete(Application.persistentDataPath + "//" + "FileNameEnglish.txt");
            System.IO.File.Delete(Application.persistentDataPath + "//" + "FileNameGerman.txt");
            System.IO.File.Delete(Application.persistentDataPath + "//" + "FileNameFrench.txt");
            System.IO.File.Delete(Application.persistentDataPath + "//" + "FileNameDenmark.txt");
            System.IO.File.Delete(Application.persistentDataPath + "//" + "FileNameSweden.txt");
            System.IO.File.Delete(Application.persistentDataPath + "//" + "FileNameNorway.txt");
            System.IO.File.Delete(Application.persistentDataPath + "//" + "FileNameFinland.txt");
            UnityEngine.PlayerPrefs.SetInt("MaxLevel1", 0);
            UnityEngine.PlayerPrefs.SetInt("MaxLevel2", 0);
            UnityEngine.PlayerPrefs.SetInt("MaxLevel3", 0);
        }

        StoreKitManager._CallWhenGameInit();

        // The install time is written once, only while the key is missing or empty.
        if (PlayerPrefs.GetString(Pref_GameINstallTime, string.Empty) == string.Empty)
        {
            PlayerPrefs.SetString(Pref_GameINstallTime, DateTime.Now.ToString());
        }

        // Only the first instance initialises JsonManager, survives scene loads and fills DicUI;
        // Day_beginTime1 below is set either way.
        if (Instance == null)
        {
            Instance = this;
            JsonManager.Instance.Init();
            DontDestroyOnLoad(gameObject);
            AddDic();

            String sstartTimes = PlayerPrefs.GetString("InstalledTime", string.Empty);

        }
        else
        {
            Destroy(gameObject);
        }
        Day_beginTime1 = Time.time;
    }

    void Start()
    {
        // clearNotify cancels pending notifications at start, which also resets the notify flags
        // and LastPauseTime.
        GoogleZendatoIABManager.Instance.waitInit();
        clearNotify();
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.realtimeSinceStartup - lastLoadBannerTime > 180)
        {
            lastLoadBannerTime = Time.realtimeSinceStartup;
            AdsManager.Instance.LoadAds(Instance.gameObject, AdsType.BANNER);

        }

        // Every 60 s, if a next word exists, schedules a lock-screen tip. The delay is windowCD
        // hours, raised to at least 1 and written back into the shared config. Once LogicResume
        // has set alreadypopupwindow, the delay is 24 h instead.
        if (Time.realtimeSinceStartup - lastRegistePopUpWindowTime > 60)
        {
            lastRegistePopUpWindowTime = Time.realtimeSinceStartup;

            PlayUI playUI = DicUI[PlayUIName] as PlayUI;
            string nextWord = GameLevelController.Instance.nextWord;
            if (!string.IsNullOrEmpty(nextWord))
            {
                if (UnityEngine.PlayerPrefs.GetInt("alreadypopupwindow", 0) == 0)
                {
                    if (JsonManager.Instance.adsConfigure.windowCD < 1)
                    {
                        JsonManager.Instance.adsConfigure.windowCD = 1;
                    }
                    NotificationManager.Instance.UnlockScreenTips(nextWord, 3600 * JsonManager.Instance.adsConfigure.windowCD, JsonManager.Instance.adsConfigure.windowHints);
                }
                else
                {
                    NotificationManager.Instance.UnlockScreenTips(nextWord, 3600 * 24, JsonManager.Instance.adsConfigure.windowHints);
                }
            }
        }

        // Null (destroyed) objects and objects already in the wanted state are skipped.
        if (delayShowObject.Count > 0)
        {
            Dictionary<GameObject, bool> dic = delayShowObject.Dequeue();
            foreach (var pair in dic)
            {
                if (pair.Key != null && pair.Key.activeSelf != pair.Value)
                {
                    pair.Key.SetActive(pair.Value);
                }
            }
        }

        lock (NeedRunInMainThread)
        {
            if (NeedRunInMainThread.Count > 0)
            {
                NeedRunInMainThread.Dequeue().Invoke();
            }
        }

        Day_1min();
    }

    public void AddActionNeedRunInMainThread(Action action)
    {
        lock (NeedRunInMainThread)
        {
            NeedRunInMainThread.Enqueue(action);
        }
    }

    IEnumerator WaitHide(float timer, GameObject obj)
    {
        yield return new WaitForSeconds(timer);
        obj.SetActive(false);
    }

    /// <summary>
    /// Dictionary.Add throws on a repeated key, so this must run once; Awake calls it only on the
    /// first instance. Empty inspector slots add null values.
    /// </summary>
    void AddDic()
    {
        DicUI.Add(MainUIName, MainTF);
        DicUI.Add(PlayUIName, PlayTF);
        DicUI.Add(ShopUIName, ShopTF);
        DicUI.Add(MainSettingUIName, MainSettingTF);
        DicUI.Add(PlaySettingUIName, PlaySettingTF);
        DicUI.Add(StarsUIName, StarsTF);
        DicUI.Add(LevelSelectUIUIIName, LevelSelectTF);
        DicUI.Add(FreeTipUIName, FreeTipTF);
        DicUI.Add(PopupAdsUIName, PopupAdsUITF);
        DicUI.Add(PopUpFreeHintsUIName, PopUpFreeHintsUITF);
        DicUI.Add(PopUpExtraWordUIName, PopUpExtraWordUITF);
        DicUI.Add(PopUpDailyRewardUIName, PopUpDailyRewardUITF);
        DicUI.Add(PopupMainLanguageUIName, PopUpMainLanguageUITF);
    }

    /// <summary>
    /// Unknown names and null entries are ignored.
    /// </summary>
    public void Show(string UIName)
    {
        if (DicUI.ContainsKey(UIName))
            if (DicUI[UIName] != null)
                DicUI[UIName].Show(); 
    }
    
    public void Hide(string UIName)
    {
        if (DicUI.ContainsKey(UIName))
            DicUI[UIName].Hide();
    }


    /// <summary>
    /// On pause it schedules notifications, bumps the persistent quittime counter and uploads the
    /// session with leveltype 4. On resume it runs LogicResume.
    /// </summary>
    public void OnApplicationPause(bool pauseStatus) {
        Debug.Log("OnApplicationPause  pauseStatus = " + pauseStatus);
        if(pauseStatus){
            LogicPause ();
            //important
            Blog.Instance.endtime = Time.time;
            PlayerPrefs.SetInt("quittime", PlayerPrefs.GetInt("quittime", 0) + 1);
            Blog.Instance.quittime = PlayerPrefs.GetInt("quittime");
            //和onApplicationQuit参数一样，只是leveltype不一样
            Blog.Instance.leveltype = 4;
            Blog.Instance.upload(false);
        }else{
            LogicResume ();
        }
    }

    /// <summary>
    /// Focus loss and gain map to the same pause and resume logic.
    /// </summary>
    public void OnApplictionFocus(bool hasFocus){
        Debug.Log("OnApplicationPause  hasFocus = " + hasFocus);
        if(hasFocus){
            LogicResume ();
        }else{
            LogicPause ();
        }
    }

    /// <summary>
    /// The session is uploaded with leveltype 3 only while IsPlay is set; notifications are
    /// scheduled in every case.
    /// </summary>
    public void OnApplicationQuit()
    {
        if (UIManager.IsPlay)
        {
            //important
            Blog.Instance.endtime = Time.time;
            PlayerPrefs.SetInt("quittime", PlayerPrefs.GetInt("quittime", 0) + 1);
            Blog.Instance.quittime = PlayerPrefs.GetInt("quittime");
            //和OnApplicationPause参数一样，只是leveltype不一样
            Blog.Instance.leveltype = 3;
            Blog.Instance.upload(false);
        }

        RegisterNotifys();
     }

    /// <summary>
    /// Polls the Resources load every 0.1 s, then instantiates the prefab and stores it under name,
    /// replacing any existing entry. SetParent keeps the world pose and so rewrites the local
    /// layout values. The offsets and anchored position are therefore read before it and restored
    /// after, keeping the prefab's own layout under father. success runs last.
    /// </summary>
    public IEnumerator LoadUIAsync(string name, Action success, Transform father)
    {
        DateTime time = DateTime.UtcNow;
        ResourceRequest request = Resources.LoadAsync("Prefab/UI/" + name);
        while (!request.isDone)
        {
            yield return waitForLoad;
        }
        DicUI[name] = ((GameObject)Instantiate(request.asset)).GetComponent<BaseUI>();
        RectTransform rectTrans = DicUI[name].gameObject.GetComponent<RectTransform>();
        Vector2 tempOffsetMin = rectTrans.offsetMin;
        Vector2 tempOffsetMax = rectTrans.offsetMax;
        Vector3 tempPos3d = rectTrans.anchoredPosition3D;
        DicUI[name].transform.SetParent(father);
        DicUI[name].transform.localRotation = Quaternion.identity;
        DicUI[name].transform.localScale = Vector3.one;
        rectTrans.anchoredPosition3D = tempPos3d;
        rectTrans.offsetMax = tempOffsetMax;
        rectTrans.offsetMin = tempOffsetMin;
        success.Invoke();
    }

    /// <summary>
    /// Polls every frame, then instantiates the atlas prefab and keeps its SpritesAtlas before
    /// calling success.
    /// </summary>
    public IEnumerator LoadAtlasAsync(Action success)
    {
        DateTime time = DateTime.UtcNow;
        ResourceRequest request = Resources.LoadAsync("Prefab/SpritesRef/Atlas");
        while (!request.isDone)
        {
            yield return null;
        }
        atlas = ((GameObject)Instantiate(request.asset)).GetComponent<SpritesAtlas>();
        success.Invoke();
    }

    /// <summary>
    /// Builds the streaming-assets path per platform; on other platforms the path stays empty,
    /// leaving bundleName alone. It loads every asset in the bundle, instantiates the first as the
    /// main panel under CanvasTrans with the same layout restore, and logs the elapsed time.
    /// </summary>
    IEnumerator LoadUIAsync2(string bundleName)
    {
        string path = string.Empty;
        DateTime time = DateTime.UtcNow;
        if (Application.platform == RuntimePlatform.Android)
            path = "jar:file://" + Application.streamingAssetsPath + "/Android/";
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
            path = Application.streamingAssetsPath + "/iOS/";
        else if (Application.platform == RuntimePlatform.OSXEditor)
            path = "file://" + Application.streamingAssetsPath + "/OSX/";
        WWW bundle = new WWW(path + bundleName);
        while (!bundle.isDone)
        {
            yield return null;
        }
        AssetBundleRequest req = bundle.assetBundle.LoadAllAssetsAsync();
        while (!req.isDone)
        {
            yield return null;
        }
        GameObject obj = Instantiate(req.allAssets[0]) as GameObject;
        RectTransform rectTrans = obj.GetComponent<RectTransform>();
        Vector2 tempOffsetMin = rectTrans.offsetMin;
        Vector2 tempOffsetMax = rectTrans.offsetMax;
        Vector3 tempPos3d = rectTrans.anchoredPosition3D;
        DicUI[MainUIName] = obj.GetComponent<BaseUI>();
        DicUI[MainUIName].transform.SetParent(CanvasTrans);
        DicUI[MainUIName].transform.localRotation = Quaternion.identity;
        DicUI[MainUIName].transform.localScale = Vector3.one;
        rectTrans.anchoredPosition3D = tempPos3d;
        rectTrans.offsetMax = tempOffsetMax;
        rectTrans.offsetMin = tempOffsetMin;
        Debug.Log(DateTime.UtcNow - time);
    }

    void LogicPause()
    {
        if (DicUI[PlayUIName] != null && DicUI[PlayUIName].gameObject.activeSelf)
        {
            isPlaying = true;
        }
        RegisterNotifys();
        // After RegisterNotifys, whose clearNotify sets it back to -1.
        LastPauseTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Adding 60 instead of resetting lets missed minutes catch up. With the base at 0 and
    /// Time.time at 150, it fires and moves to 60, fires again next frame and moves to 120, then
    /// waits.
    /// </summary>
    void Day_1min()
    {
        if (Time.time - Day_beginTime1 > 60)
        {
            if (Facebook.Unity.FB.IsInitialized)
                Facebook.Unity.FB.LogAppEvent("Day_1min", 0f);
            Day_beginTime1 += 60;
        }
    }

    void LogicResume()
    {
        // Any collected hints mark the tip as delivered, which switches Update's tip delay to 24
        // h.
        if (NotificationManager.Instance.GetHintsAndResetIt() > 0)
        {
            UnityEngine.PlayerPrefs.SetInt("alreadypopupwindow", 1);
        }

        StoreKitManager._CallWhenGameResume();
        PromotionsManager.Instance.CountGameLogin();

        // The daily-login popup flow runs on every resume except on the first day.
        if (!DailyLoginController.isFirstDay())
        {
            StartCoroutine(PopupDailyLoginUI());
        }
        // After a background period longer than 60 s, the very first such resume only sets the
        // freshman flag; later ones load a game-start ad if no popup is open.
        if (Time.realtimeSinceStartup - LastPauseTime > 60)
        {
            if (PlayerPrefs.GetInt("freshman", 0) == 0)
            {
                PlayerPrefs.SetInt("freshman", 1);
            }
            else
            {
                Debug.Log("Load GAME_START ad");
                if (!anyPopupActive())
                    AdsManager.Instance.LoadAds(Instance.gameObject, AdsType.GAME_START);
            }
        }
    }

    /// <summary>
    /// Shows the shop-fix panel only when a fix is pending with a positive coin count and that
    /// panel has been loaded.
    /// </summary>
    public void CheckNeedFixShop()
    {
        if (IsNeedFixShop && NeedFixShopCoinsNum > 0)
        {
            if (DicUI.ContainsKey(PopUpShopFixUIName))
            {
                UIManager.Instance.Show(PopUpShopFixUIName);
            }
        }
    }

    /// <summary>
    /// A pending shop fix takes precedence and ends the coroutine. Otherwise, after 0.2 s, either
    /// the daily reward shows with CheckNeedFixShop chained to its hide, or the promotion login
    /// check runs. That check runs once per new day or awake, and only when neither the shop nor
    /// the level-pass panel is open and the promote panel is loaded.
    /// </summary>
    public IEnumerator PopupDailyLoginUI()
    {
        bool anyPop = anyPopupActive();

        if (IsNeedFixShop && NeedFixShopCoinsNum > 0)
        {
            CheckNeedFixShop();
            yield break;
        }


        if (DailyLoginController.isDailyLoginAvailable())
        {
            yield return new WaitForSeconds(0.2f);

            if (DicUI.ContainsKey(PopUpDailyRewardUIName))
            {
                UIManager.Instance.Show(PopUpDailyRewardUIName);
                if (DicUI[PopUpDailyRewardUIName] != null)
                {
                    // This assignment replaces any earlier hide handler on this panel.
                    DicUI[PopUpDailyRewardUIName].OnHideComplete = CheckNeedFixShop;
                }
                IsNewDayOrNewAwake = true;
            }
        }
        else
        {
            yield return new WaitForSeconds(0.2f);

            if (!isPopupActive(ShopUIName) && !isPopupActive(PopupLevelPassUIName))
            {
                if (DicUI.ContainsKey(PopUpPromoteActivityUIName))
                {
                    if (IsNewDayOrNewAwake && PromotionsManager.Instance.OnGameLoginIn())
                    {
                        IsNewDayOrNewAwake = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns false for missing or null entries. It uses activeSelf, so a panel under an inactive
    /// parent still counts as open.
    /// </summary>
    public bool isPopupActive(string popUpName)
    {
        if (DicUI.ContainsKey(popUpName))
        {
            if (DicUI[popUpName] != null)
            {
                return DicUI[popUpName].gameObject.activeSelf;
            }
        }

        return false;
    }

    /// <summary>
    /// Skips the play and main screens; returns true if any other registered panel is active.
    /// </summary>
    public bool anyPopupActive()
    {
        bool hasPopup = false;

        foreach (KeyValuePair<String, BaseUI> pair in DicUI)
        {
            string uiName = pair.Key;
            if (uiName == PlayUIName || uiName == MainUIName)
            {
                continue;
            }
            if (isPopupActive(uiName))
            {
                hasPopup = true; ;
            }
        }
        return hasPopup;
    }

    /// <summary>
    /// Cancels the three notification kinds and resets the scheduling flags. If a stored
    /// notify1Time has passed, it counts one more delivered notify1 and clears the time. An empty
    /// or unparseable value is skipped.
    /// </summary>
    void clearNotify()
    {
        NotificationManager.Instance.ClearNotifys(NotificationManager.NotifiationName.Answer);
        NotificationManager.Instance.ClearNotifys(NotificationManager.NotifiationName.WaitFor);
        NotificationManager.Instance.ClearNotifys(NotificationManager.NotifiationName.SignIn);
        isPlaying = false;
        RegistedNotify1 = RegistedNotify2 = false;
        LastPauseTime = -1;
        DateTime note1Time = DateTime.MinValue;
        if (DateTime.TryParse(PlayerPrefs.GetString("notify1Time", string.Empty), out note1Time))
        {
            if (DateTime.Now >= note1Time)
            {
                PlayerPrefs.SetInt("notify1", PlayerPrefs.GetInt("notify1", 0) + 1);
                PlayerPrefs.SetString("notify1Time", string.Empty);
            }
        }
    }
    /// <summary>
    /// 注册通知
    /// </summary>
    void RegisterNotifys()
    {
        // Clearing first means each call replaces the previous schedule instead of adding to it.
        clearNotify();

        RegistSignInNotification();


        if (!RegistedNotify1)
        {
            DateTime now = DateTime.Now;
            RegistedNotify1 = true;
            int seconds = 0;
            if (PlayerPrefs.GetInt("notify1", 0) < 3)
            {
                // Targets noon of a later day. With notify1 under 3 it aims 36 h after today's
                // midnight, so at 20:00 the wait is 16 h (57600 s). From the third counted
                // delivery on, it aims 84 h after midnight, noon three days later.
                seconds = (int)((24 * 1.5f - now.TimeOfDay.TotalHours) * 3600);
            }
            else
            {
                seconds = (int)((24 * 3.5f - now.TimeOfDay.TotalHours) * 3600);
            }
            DateTime time = now.AddSeconds(seconds);
            PlayerPrefs.SetString("notify1Time", time.ToString());
            NotificationManager.Instance.RegisterNotify(NotificationManager.NotifiationName.WaitFor, LocalizedLanguage.Instance.GetLocalStr("word_doodle"), LocalizedLanguage.Instance.GetLocalStr("good_job_waiting_for_complate"), seconds, false);
        }


        if (RegistedNotify2)
        {
            return;
        }
        // The answer reminder needs the play panel and a next word to name.
        if (PlayTF == null || string.IsNullOrEmpty(GameLevelController.Instance.nextWord))
        {
            return;
        }
        RegistedNotify2 = true;
        float hours = GetNotify2CD();
        DateTime toTime = DateTime.Now.AddHours(hours);
        {
            // Arrivals before 08:00 are pushed to that hour. A 24 h wait from 03:30 lands at
            // 03:30, gets 5 h added, and hours becomes 29, keeping the minutes.
            if (toTime.TimeOfDay.Hours < 8)
            {
                hours = (float)(toTime.AddHours(8 - toTime.TimeOfDay.Hours) - DateTime.Now).TotalHours;
            }
        }


        NotificationManager.Instance.RegisterNotify(NotificationManager.NotifiationName.Answer, LocalizedLanguage.Instance.GetLocalStr("word_doodle"), string.Format(LocalizedLanguage.Instance.GetLocalStr("would_be_answer"), GameLevelController.Instance.nextWord), (int)(hours * 3600f), true);
    }
    /// <summary>
    /// Targets 10:00 today when it is before 10 and the login reward is not available, otherwise
    /// 10:00 tomorrow; minutes and seconds are then zeroed. From 07:45:30 that gives 10:00:00,
    /// which is 8070 s away.
    /// </summary>
    void RegistSignInNotification()
    {
        double seconds = 0;
        DateTime toTime = DateTime.Now;

        //早上10点
        if (DateTime.Now.Hour < 10 && !DailyLoginController.isDailyLoginAvailable())
        {
            toTime = toTime.AddHours(10 - toTime.Hour);
        }
        else
        {
            //明天10点
            toTime = toTime.AddHours(10 - toTime.Hour + 24);
        }
        toTime = toTime.AddMinutes(-toTime.Minute);
        toTime = toTime.AddSeconds(-toTime.Second);
        seconds = (toTime - DateTime.Now).TotalSeconds;

        string format = LocalizedLanguage.Instance .GetLocalStr("notification_daliy_sign_in");
        // The localized format receives the sparkle character as both of its arguments.
        string content = string.Format(format,"✨", "✨");
        NotificationManager.Instance.RegisterNotify(NotificationManager.NotifiationName.SignIn, LocalizedLanguage.Instance.GetLocalStr("word_doodle"), content, (int) seconds, true);

    }

    /// <summary>
    /// Uses the larger of the two configured hour values, so 12 and 48 give 48; without a config it
    /// falls back to 24.
    /// </summary>
    private float GetNotify2CD()
    {
        AdsConfigure adsConf = JsonManager.Instance.adsConfigure;
        if (adsConf == null)
        {
            return DEFAULT_NOTIFY_TO_CD;
        }
        float notify2Cd = adsConf.notify2CD;
        if (adsConf.notify2CD2 > adsConf.notify2CD)
        {
            notify2Cd = adsConf.notify2CD2;
        }
        return notify2Cd;
    }

    public void SetText(string str)
    {

    }
    /// <summary>
    /// Refreshes every LocalizationText registered in AllLocalText.
    /// </summary>
    public void UpDateAllText()
    {
        foreach (LocalizationText text in AllLocalText)
        {
            text.UpdateText();
        }
    }

    /// <summary>
    /// The play screen's coin animator wins when both screens are active; the result is null when
    /// neither is.
    /// </summary>
    public CoinsAniManager CoinsScript()
    {
        CoinsAniManager ret = null;
        PlayUI playUI = DicUI[PlayUIName] as PlayUI;
        MainUI mainUI = DicUI[MainUIName] as MainUI;
        if (playUI.gameObject.activeSelf)
        {
            ret = playUI.CoinsAniScript;
        }
        else if (mainUI.gameObject.activeSelf)
        {
            ret = mainUI.CoinsScript;
        }

        return ret;
    }
}
