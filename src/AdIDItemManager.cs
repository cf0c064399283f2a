/*
 * Holds one in-memory table of ad ids, each tagged with the placement it serves, an A/B plan, an
 * operating system and an ad source. init fills the table from a list of configuration entries,
 * turning their numeric and string fields into enums, and the lookup methods then read that same
 * dictionary. getADId matches all four tags to give one id, getItemDicByADType filters by
 * placement, and getAdItem fetches by id. Until init has loaded a non-empty list, the table is
 * empty, so lookups return null or an empty dictionary; init must run before anything reads ads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;


/// <summary>
/// ads管理器
/// </summary>
public class AdIDItemManager 
{
    /// <summary>
    /// Created on the first read of Instance and reused afterwards, so every caller going through
    /// Instance shares the same itemDic.
    /// </summary>
    private static AdIDItemManager instance = null;

    //广告id数据
    private Dictionary<string, AdIDItem> itemDic = new Dictionary<string, AdIDItem>();

    /// <summary>
    /// One table row: the id string plus the four tags that getADId and getItemDicByADType filter
    /// on. It is a class, so the dictionaries hand out shared references and an edit to a field is
    /// seen by every holder.
    /// </summary>
    public class AdIDItem {
        public AdsType adType;
        public EnumPlanType plan;
        public EnumOSType osType;
        public EnumAdSource adSource;
        /// <summary>
        /// Also used as the key of the entry in itemDic, so it must be unique and non-null within
        /// one load.
        /// </summary>
        public string adId;
    }

    /// <summary>
    /// 单例模式
    /// </summary>
    public static AdIDItemManager Instance {
        get {
            // Lazy creation with no locking; the first read from any caller builds the shared
            // instance.
            if (instance == null) {
                instance = new AdIDItemManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// The constructor is public, so an object made with new gets its own empty table, separate
    /// from the one reached through Instance.
    /// </summary>
    public AdIDItemManager() { }

    //首先加载服务器配置表
    public void init(List<AdsIdItemConfigure> adsItemList) {
        // A null or empty list returns before Clear, so a failed or empty reload keeps whatever
        // the previous init stored.
        if (adsItemList == null) return;
        if (adsItemList.Count == 0) return;
        // Clearing first makes each non-empty init a full replacement rather than a merge, so ids
        // dropped from the configuration disappear.
        itemDic.Clear();

        for (int i = 0; i < adsItemList.Count; i++) {
            AdsIdItemConfigure configItem = adsItemList[i];
            AdIDItem item = new AdIDItem();

            // adsId becomes both the item's id and its key. In the next two steps os 0 maps to
            // android and any other value to ios, and plan 0 maps to plan A and any other value to
            // plan B; for example os 1 with plan 0 gives ios, plan A.
            item.adId = configItem.adsId;

            //操作系统
            item.osType = configItem.os == 0 ? EnumOSType.android : EnumOSType.ios; ;

            //方案
            item.plan = configItem.plan == 0 ? EnumPlanType.enumPlanA : EnumPlanType.enumPlanB;

            //广告来源
            string adSource = configItem.source.ToLower();
            // source is lower-cased before comparing, so "Unity", "UNITY" and "unity" all match. A
            // null source throws a NullReferenceException at ToLower and stops the load partway.
            if (adSource.Equals("unity")) {
                item.adSource = EnumAdSource.Unity;
            } else if (adSource.Equals("facebook")) {
                item.adSource = EnumAdSource.Facebook;
            } else {
                // Any text other than unity or facebook, including an empty or misspelled one,
                // falls through to EnumAdSource.Admob.
                item.adSource = EnumAdSource.Admob;
            }

            //广告位置
            string adPurpose = configItem.purpose.ToLower();
            // Same case-insensitive matching for purpose; for example "Game_Exit" becomes
            // "game_exit" and selects AdsType.GAME_EXIT. A null purpose throws in the same way as
            // a null source.
            if (adPurpose.Equals("hint_shop")) {
                item.adType = AdsType.CLOSE_SHOP_FREE_HINT;
            } else if (adPurpose.Equals("hint_icon")) {
                item.adType = AdsType.FREE_HINT_ICON;
            } else if (adPurpose.Equals("game_start")) {
                item.adType = AdsType.GAME_START;
            } else if (adPurpose.Equals("game_result")) {
                item.adType = AdsType.GAME_RESULT;
            } else if (adPurpose.Equals("game_exit")) {
                item.adType = AdsType.GAME_EXIT;
            } else {
                // Unrecognised purposes, as well as "banner" itself, become AdsType.BANNER.
                item.adType = AdsType.BANNER;
            }

            // Dictionary.Add throws ArgumentException on a repeated adsId. Because Clear has
            // already run, the rows added before the repeat stay in the table and the rest of the
            // list is not loaded.
            itemDic.Add(item.adId, item);
        }
    }

    //ads数据
    //purpose 广告位置：
    //        banner条：banner
    //        退出弹框：game_exit
    //        结算弹框：game_result
    //        开始弹框：game_start
    //        关闭商城弹框：hint_shop
    //        hint按钮视频广告：hint_icon
    private void test() {
        // Fills the table with a fixed set of rows for both systems, both plans and both sources,
        // calling Add directly with no Clear. A second call, or a call after init loaded any of
        // the same ids, throws on the first repeated key.
        string id = "YOUR_ADMOB_UNIT_ID_IOS_BANNER_A";
        AdIDItem item = new AdIDItem();
        item.adType = AdsType.BANNER;
        item.plan = EnumPlanType.enumPlanA;
        item.osType = EnumOSType.ios;
        item.adSource = EnumAdSource.Admob;
        item.adId = id;
        itemDic.Add(id, item);

        id = "YOUR_ADMOB_UNIT_ID_IOS_BANNER_B";
        item = new AdIDItem();
        item.adType = AdsType.BANNER;
        item.plan = EnumPlanType.enumPlanB;
        item.osType = EnumOSType.ios;
        item.adSource = EnumAdSource.Admob;
        item.adId = id;
        itemDic.Add(id, item);



        id = "YOUR_ADMOB_UNIT_ID_IOS_GAME_EXIT_A";
        item = new AdIDItem();
        item.adType = AdsType.GAME_EXIT;
        item.plan = EnumPlanType.enumPlanA;
        item.osType = EnumOSType.ios;
        item.adSource = EnumAdSource.Admob;
        item.adId = id;
        itemDic.Add(id, item);

        id = "YOUR_ADMOB_UNIT_ID_IOS_GAME_EXIT_B";
        item = new AdIDItem();
        item.adType = AdsType.GAME_EXIT;
        item.plan = EnumPlanType.enumPlanB;
        item.osType = EnumOSType.ios;
        item.adSource = EnumAdSource.Admob;
        item.adId = id;
        itemDic.Add(id, item);



        id = "YOUR_ADMOB_UNIT_ID_IOS_GAME_RESULT_A";
        item = new AdIDItem();
        item.adType = AdsType.GAME_RESULT;
        item.plan = EnumPlanType.enumPlanA;
        item.osType = EnumOSType.ios;
        item.adSource = EnumAdSource.Admob;
        item.adId = id;
        itemDic.Add(id, item);

        id = "YOUR_ADMOB_UNIT_ID_IOS_GAME_RESULT_B";
        item = new AdIDItem();
        item.adType = AdsType.GAME_RESULT;
        item.plan = EnumPlanType.enumPlanB;
        item.osType = EnumOSType.ios;
        item.adSource = EnumAdSource.Admob;
        item.adId = id;
        itemDic.Add(id, item);



        id = "YOUR_ADMOB_UNIT_ID_IOS_GAME_START_A";
        item = new AdIDItem();
        item.adType = AdsType.GAME_START;
        item.plan = EnumPlanType.enumPlanA;
        item.osType = EnumOSType.ios;
        item.adSource = EnumAdSource.Admob;
        item.adId = id;
        itemDic.Add(id, item);

        id = "YOUR_ADMOB_UNIT_ID_IOS_GAME_START_B";
        item = new AdIDItem();
        item.adType = AdsType.GAME_START;
        item.plan = EnumPlanType.enumPlanB;
        item.osType = EnumOSType.ios;
        item.adSource = EnumAdSource.Admob;
        item.adId = id;
        itemDic.Add(id, item);



        id = "YOUR_ADMOB_UNIT_ID_IOS_HINT_ICON_A";
        item = new AdIDItem();
        item.adType = AdsType.FREE_HINT_ICON;
        item.plan = EnumPlanType.enumPlanA;
        item.osType = EnumOSType.ios;
        item.adSource = EnumAdSource.Admob;
        item.adId = id;
        itemDic.Add(id, item);

        id = "YOUR_ADMOB_UNIT_ID_IOS_HINT_ICON_B";
        item = new AdIDItem();
        item.adType = AdsType.FREE_HINT_ICON;
        item.plan = EnumPlanType.enumPlanB;
        item.osType = EnumOSType.ios;
        item.adSource = EnumAdSource.Admob;
        item.adId = id;
        itemDic.Add(id, item);



        id = "YOUR_ADMOB_UNIT_ID_IOS_HINT_SHOP_A";
        item = new AdIDItem();
        item.adType = AdsType.CLOSE_SHOP_FREE_HINT;
        item.plan = EnumPlanType.enumPlanA;
        item.osType = EnumOSType.ios;
        item.adSource = EnumAdSource.Admob;
        item.adId = id;
        itemDic.Add(id, item);

        id = "YOUR_ADMOB_UNIT_ID_IOS_HINT_SHOP_B";
        item = new AdIDItem();
        item.adType = AdsType.CLOSE_SHOP_FREE_HINT;
        item.plan = EnumPlanType.enumPlanB;
        item.osType = EnumOSType.ios;
        item.adSource = EnumAdSource.Admob;
        item.adId = id;
        itemDic.Add(id, item);


        // For EnumAdSource.Facebook on ios, GAME_EXIT has only a plan B row, so getADId with plan
        // A and this source returns null for that placement.
        id = "YOUR_FB_PLACEMENT_ID_IOS_GAME_EXIT_B";
        item = new AdIDItem();
        item.adType = AdsType.GAME_EXIT;
        item.plan = EnumPlanType.enumPlanB;
        item.osType = EnumOSType.ios;
        item.adSource = EnumAdSource.Facebook;
        item.adId = id;
        itemDic.Add(id, item);



        // This row and the next share all four tags, ios, GAME_RESULT, plan B and Facebook, so
        // getADId returns only one of them, while getItemDicByADType returns both.
        id = "YOUR_FB_PLACEMENT_ID_IOS_GAME_RESULT_B_1";
        item = new AdIDItem();
        item.adType = AdsType.GAME_RESULT;
        item.plan = EnumPlanType.enumPlanB;
        item.osType = EnumOSType.ios;
        item.adSource = EnumAdSource.Facebook;
        item.adId = id;
        itemDic.Add(id, item);


        id = "YOUR_FB_PLACEMENT_ID_IOS_GAME_RESULT_B_2";
        item = new AdIDItem();
        item.adType = AdsType.GAME_RESULT;
        item.plan = EnumPlanType.enumPlanB;
        item.osType = EnumOSType.ios;
        item.adSource = EnumAdSource.Facebook;
        item.adId = id;
        itemDic.Add(id, item);



        id = "YOUR_FB_PLACEMENT_ID_IOS_HINT_ICON_B";
        item = new AdIDItem();
        item.adType = AdsType.FREE_HINT_ICON;
        item.plan = EnumPlanType.enumPlanB;
        item.osType = EnumOSType.ios;
        item.adSource = EnumAdSource.Facebook;
        item.adId = id;
        itemDic.Add(id, item);

        id = "YOUR_FB_PLACEMENT_ID_IOS_HINT_ICON_A";
        item = new AdIDItem();
        item.adType = AdsType.FREE_HINT_ICON;
        item.plan = EnumPlanType.enumPlanA;
        item.osType = EnumOSType.ios;
        item.adSource = EnumAdSource.Facebook;
        item.adId = id;
        itemDic.Add(id, item);



        id = "YOUR_FB_PLACEMENT_ID_IOS_HINT_SHOP_B";
        item = new AdIDItem();
        item.adType = AdsType.CLOSE_SHOP_FREE_HINT;
        item.plan = EnumPlanType.enumPlanB;
        item.osType = EnumOSType.ios;
        item.adSource = EnumAdSource.Facebook;
        item.adId = id;
        itemDic.Add(id, item);

        id = "YOUR_FB_PLACEMENT_ID_IOS_HINT_SHOP_A";
        item = new AdIDItem();
        item.adType = AdsType.CLOSE_SHOP_FREE_HINT;
        item.plan = EnumPlanType.enumPlanA;
        item.osType = EnumOSType.ios;
        item.adSource = EnumAdSource.Facebook;
        item.adId = id;
        itemDic.Add(id, item);

        //////////////////android


        id = "YOUR_ADMOB_UNIT_ID_ANDROID_BANNER_A";
        // The android rows mirror the ios set above with osType set to android; the two android
        // Facebook GAME_RESULT plan B rows likewise share all four tags.
        item = new AdIDItem();
        item.adType = AdsType.BANNER;
        item.plan = EnumPlanType.enumPlanA;
        item.osType = EnumOSType.android;
        item.adSource = EnumAdSource.Admob;
        item.adId = id;
        itemDic.Add(id, item);

        id = "YOUR_ADMOB_UNIT_ID_ANDROID_BANNER_B";
        item = new AdIDItem();
        item.adType = AdsType.BANNER;
        item.plan = EnumPlanType.enumPlanB;
        item.osType = EnumOSType.android;
        item.adSource = EnumAdSource.Admob;
        item.adId = id;
        itemDic.Add(id, item);


        id = "YOUR_ADMOB_UNIT_ID_ANDROID_GAME_EXIT_A";
        item = new AdIDItem();
        item.adType = AdsType.GAME_EXIT;
        item.plan = EnumPlanType.enumPlanA;
        item.osType = EnumOSType.android;
        item.adSource = EnumAdSource.Admob;
        item.adId = id;
        itemDic.Add(id, item);

        id = "YOUR_ADMOB_UNIT_ID_ANDROID_GAME_EXIT_B";
        item = new AdIDItem();
        item.adType = AdsType.GAME_EXIT;
        item.plan = EnumPlanType.enumPlanB;
        item.osType = EnumOSType.android;
        item.adSource = EnumAdSource.Admob;
        item.adId = id;
        itemDic.Add(id, item);


        id = "YOUR_ADMOB_UNIT_ID_ANDROID_GAME_RESULT_A";
        item = new AdIDItem();
        item.adType = AdsType.GAME_RESULT;
        item.plan = EnumPlanType.enumPlanA;
        item.osType = EnumOSType.android;
        item.adSource = EnumAdSource.Admob;
        item.adId = id;
        itemDic.Add(id, item);

        id = "YOUR_ADMOB_UNIT_ID_ANDROID_GAME_RESULT_B";
        item = new AdIDItem();
        item.adType = AdsType.GAME_RESULT;
        item.plan = EnumPlanType.enumPlanB;
        item.osType = EnumOSType.android;
        item.adSource = EnumAdSource.Admob;
        item.adId = id;
        itemDic.Add(id, item);


        id = "YOUR_ADMOB_UNIT_ID_ANDROID_GAME_START_A";
        item = new AdIDItem();
        item.adType = AdsType.GAME_START;
        item.plan = EnumPlanType.enumPlanA;
        item.osType = EnumOSType.android;
        item.adSource = EnumAdSource.Admob;
        item.adId = id;
        itemDic.Add(id, item);

        id = "YOUR_ADMOB_UNIT_ID_ANDROID_GAME_START_B";
        item = new AdIDItem();
        item.adType = AdsType.GAME_START;
        item.plan = EnumPlanType.enumPlanB;
        item.osType = EnumOSType.android;
        item.adSource = EnumAdSource.Admob;
        item.adId = id;
        itemDic.Add(id, item);


        id = "YOUR_ADMOB_UNIT_ID_ANDROID_HINT_ICON_A";
        item = new AdIDItem();
        item.adType = AdsType.FREE_HINT_ICON;
        item.plan = EnumPlanType.enumPlanA;
        item.osType = EnumOSType.android;
        item.adSource = EnumAdSource.Admob;
        item.adId = id;
        itemDic.Add(id, item);

        id = "YOUR_ADMOB_UNIT_ID_ANDROID_HINT_ICON_B";
        item = new AdIDItem();
        item.adType = AdsType.FREE_HINT_ICON;
        item.plan = EnumPlanType.enumPlanB;
        item.osType = EnumOSType.android;
        item.adSource = EnumAdSource.Admob;
        item.adId = id;
        itemDic.Add(id, item);


        id = "YOUR_ADMOB_UNIT_ID_ANDROID_HINT_SHOP_A";
        item = new AdIDItem();
        item.adType = AdsType.CLOSE_SHOP_FREE_HINT;
        item.plan = EnumPlanType.enumPlanA;
        item.osType = EnumOSType.android;
        item.adSource = EnumAdSource.Admob;
        item.adId = id;
        itemDic.Add(id, item);

        id = "YOUR_ADMOB_UNIT_ID_ANDROID_HINT_SHOP_B";
        item = new AdIDItem();
        item.adType = AdsType.CLOSE_SHOP_FREE_HINT;
        item.plan = EnumPlanType.enumPlanB;
        item.osType = EnumOSType.android;
        item.adSource = EnumAdSource.Admob;
        item.adId = id;
        itemDic.Add(id, item);



        id = "YOUR_FB_PLACEMENT_ID_ANDROID_GAME_EXIT_B";
        item = new AdIDItem();
        item.adType = AdsType.GAME_EXIT;
        item.plan = EnumPlanType.enumPlanB;
        item.osType = EnumOSType.android;
        item.adSource = EnumAdSource.Facebook;
        item.adId = id;
        itemDic.Add(id, item);


        id = "YOUR_FB_PLACEMENT_ID_ANDROID_GAME_RESULT_B_1";
        item = new AdIDItem();
        item.adType = AdsType.GAME_RESULT;
        item.plan = EnumPlanType.enumPlanB;
        item.osType = EnumOSType.android;
        item.adSource = EnumAdSource.Facebook;
        item.adId = id;
        itemDic.Add(id, item);

        id = "YOUR_FB_PLACEMENT_ID_ANDROID_GAME_RESULT_B_2";
        item = new AdIDItem();
        item.adType = AdsType.GAME_RESULT;
        item.plan = EnumPlanType.enumPlanB;
        item.osType = EnumOSType.android;
        item.adSource = EnumAdSource.Facebook;
        item.adId = id;
        itemDic.Add(id, item);


        id = "YOUR_FB_PLACEMENT_ID_ANDROID_HINT_ICON_B";
        item = new AdIDItem();
        item.adType = AdsType.FREE_HINT_ICON;
        item.plan = EnumPlanType.enumPlanB;
        item.osType = EnumOSType.android;
        item.adSource = EnumAdSource.Facebook;
        item.adId = id;
        itemDic.Add(id, item);

        id = "YOUR_FB_PLACEMENT_ID_ANDROID_HINT_ICON_A";
        item = new AdIDItem();
        item.adType = AdsType.FREE_HINT_ICON;
        item.plan = EnumPlanType.enumPlanA;
        item.osType = EnumOSType.android;
        item.adSource = EnumAdSource.Facebook;
        item.adId = id;
        itemDic.Add(id, item);


        id = "YOUR_FB_PLACEMENT_ID_ANDROID_HINT_SHOP_B";
        item = new AdIDItem();
        item.adType = AdsType.CLOSE_SHOP_FREE_HINT;
        item.plan = EnumPlanType.enumPlanB;
        item.osType = EnumOSType.android;
        item.adSource = EnumAdSource.Facebook;
        item.adId = id;
        itemDic.Add(id, item);

        id = "YOUR_FB_PLACEMENT_ID_ANDROID_HINT_SHOP_A";
        item = new AdIDItem();
        item.adType = AdsType.CLOSE_SHOP_FREE_HINT;
        item.plan = EnumPlanType.enumPlanA;
        item.osType = EnumOSType.android;
        item.adSource = EnumAdSource.Facebook;
        item.adId = id;
        itemDic.Add(id, item);

    }

    /// <summary>
    /// 根据方案、平台、原系统、广告类型获取广告的id
    /// </summary>
    public string getADId(AdsType adsType, EnumPlanType planType, EnumOSType osType, EnumAdSource adSource) {
        // Stays null when no row matches, so callers must handle a null id, for example when
        // EnumAdSource.Unity is asked for here.
        string AdId = null;
        // Linear scan over every row; cost grows with the table size on each call.
        foreach (var data in itemDic) {
            AdIDItem item = data.Value;
            if (item.adType == adsType && item.plan == planType && item.osType == osType && item.adSource == adSource) {
                AdId = item.adId;
                // Stops at the first match found in the dictionary's enumeration order, so when
                // several rows share the same four tags only one id ever comes back.
                break;
            }
        }
        return AdId;
    }

    /// <summary>
    /// 根据广告类型获取广告Dictionary
    /// </summary>
    public Dictionary<string, AdIDItem> getItemDicByADType(AdsType adsType) {
        // A new dictionary on each call: adding or removing keys in it leaves itemDic untouched,
        // but its values are the same AdIDItem objects as in itemDic.
        Dictionary<string, AdIDItem> dic = new Dictionary<string, AdIDItem>();
        foreach (var data in itemDic) {
            AdIDItem item = data.Value;
            if (item.adType == adsType) {
                // Keys are copied from itemDic, so they are the ad ids and cannot repeat here; an
                // unmatched type yields an empty dictionary, never null.
                dic.Add(data.Key, item);
            }
        }
        return dic;
    }

    public AdIDItem getAdItem(string id) {
        // An unknown id returns null instead of throwing. A null id makes ContainsKey throw
        // ArgumentNullException, so callers must not pass null.
        if (!itemDic.ContainsKey(id)) return null;
        return itemDic[id];
    }
}
