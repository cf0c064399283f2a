/*
 * Holds string names for analytics events about interstitial and reward ads, purchases and
 * promotions, and sends single key-value custom events through Answers. LogKeyValueDic forwards to
 * LogFabricEvent, which wraps the pair in a one-entry dictionary and hands it, with the event
 * name, to Answers.LogCustom. Any exception thrown along the way is caught and discarded, so
 * logging cannot interrupt the calling code.
 */
using Fabric.Answers;
using System;
using System.Collections.Generic;
using UnityEngine;

public class LogHelper
{
    /// <summary>
    /// Interstitial names combine a provider prefix, a placement (game exit or result) and a stage
    /// suffix; several values drop GAME_ from the field name, e.g. FB_INTER_GAME_EXIT sends
    /// FB_INTER_EXIT.
    /// </summary>
    public static string EVENT_AD_INTER = "EVENT_AD_INTER";
    public static string FB_INTER_GAME_EXIT = "FB_INTER_EXIT";
    public static string FB_INTER_GAME_EXIT_REQUEST = "FB_INTER_EXIT_REQUEST";
    public static string FB_INTER_GAME_EXIT_SHOW = "FB_INTER_EXIT_SHOW";
    public static string ADMOB_INTER_GAME_EXIT = "ADMOB_INTER_EXIT";
    public static string ADMOB_INTER_GAME_EXIT_REQUEST = "ADMOB_INTER_EXIT_REQUEST";
    public static string ADMOB_INTER_GAME_EXIT_SHOW = "ADMOB_INTER_EXIT_SHOW";


    public static string FB_INTER_GAME_RESULT = "FB_INTER_RESULT";
    public static string FB_INTER_GAME_RESULT_REQUEST = "FB_INTER_RESULT_REQUEST";
    public static string FB_INTER_GAME_RESULT_SHOW = "FB_INTER_RESULT_SHOW";
    public static string ADMOB_INTER_GAME_RESULT = "ADMOB_INTER_RESULT";
    public static string ADMOB_INTER_GAME_RESULT_REQUEST = "ADMOB_INTER_RESULT_REQUEST";
    public static string ADMOB_INTER_GAME_RESULT_SHOW = "ADMOB_INTER_RESULT_SHOW";


    /// <summary>
    /// Reward ad names follow the same provider-and-stage pattern, with extra hint and shop
    /// placements for further providers.
    /// </summary>
    public static string EVENT_AD_REWARD = "EVENT_AD_REWARD";
    public static string FB_REWARD = "FB_REWARD";
    public static string FB_REWARD_REQUEST = "FB_REWARD_REQUEST";
    public static string FB_REWARD_SHOW = "FB_REWARD_SHOW";
    public static string FB_REWARD_FINISH = "FB_REWARD_FINISH";
    public static string ADMOB_REWARD = "ADMOB_REWARD";
    public static string ADMOB_REWARD_REQUEST = "ADMOB_REWARD_REQUEST";
    public static string ADMOB_REWARD_SHOW = "ADMOB_REWARD_SHOW";
    public static string ADMOB_REWARD_FINISH = "ADMOB_REWARD_FINISH";
    public static string UNITY_REWARD_HINT = "UNITY_REWARD_HINT";
    public static string VUNGLE_REWARD_HINT = "VUNGLE_REWARD_HINT";

    public static string REWARD_SHOP_REQUEST = "REWARD_SHOP_REQUEST";
    public static string FB_REWARD_SHOP = "FB_REWARD_SHOP";
    public static string ADMOB_REWARD_SHOP = "ADMOB_REWARD_SHOP";
    public static string UNITY_REWARD_SHOP = "UNITY_REWARD_SHOP";
    public static string VUNGLE_REWARD_SHOP = "VUNGLE_REWARD_SHOP";

    /// <summary>
    /// Purchase funnel names, from the click through to success or failure.
    /// </summary>
    public static string EVENT_BUY = "EVENT_BUY";
    public static string BUY_CLICK = "BUY_CLICK";
    public static string BUY_PROMOTE_CLICK = "BUY_PROMOTE_CLICK";
    public static string BUY_SUCCESS = "BUY_SUCCESS";
    public static string BUY_FAILED = "BUY_FAILED";

    /// <summary>
    /// Promotion names mark where a promotion appears (after an ad, a level or a login, or before
    /// the shop), plus its click.
    /// </summary>
    public static string EVENT_PROMOTION = "EVENT_PROMOTION";
    public static string PROMOTION_AFTER_AD = "PROMOTION_AFTER_AD";
    public static string PROMOTION_AFTER_LEVEL = "PROMOTION_AFTER_LEVEL";
    public static string PROMOTION_AFTER_LOGIN = "PROMOTION_AFTER_LOGIN";
    public static string PROMOTION_BEFORE_SHOP = "PROMOTION_BEFORE_SHOP";
    public static string PROMOTION_CLICK = "PROMOTION_CLICK";


    // Appsflyer events
    public static string AF_PURCHASE = "af_purchase";
    public static string AF_CURRENCY = "af_currency";
    public static string AF_REVENUE = "af_revenue";

    public static void LogStringEvent(string str)
    {
    }

    /// <summary>
    /// Passes its arguments through unchanged, so the event that is sent carries exactly one
    /// attribute.
    /// </summary>
    public static void LogKeyValueDic(string eventName,string key,string value)
    {
        LogFabricEvent(eventName, key, value);
    }

    public static void LogFabricEvent(string eventName, string key, string value)
    {
        try
        {
            // A new dictionary on each call keeps attributes from earlier events out of this one;
            // Add throws on a null key, and the catch below absorbs that.
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add(key, value);
            Answers.LogCustom(eventName, dic);
        }
        catch (Exception)
        {
        }
    }
}
