using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// A run of DAILY_LOGIN_MAX_DAY daily rewards: one claim a day, the next day of the run the day
/// after a claim; a missed day or a finished run starts again at day 0.
/// </summary>
public class DailyLoginController
{
    public static int DAILY_LOGIN_MAX_DAY = 7;

    private static string Pref_FirstDay = "DailyLoginFirstDay";
    private static string Pref_LastClaimDay = "DailyLoginLastDay";
    private static string Pref_LastClaimIndex = "DailyLoginLastIndex";

    /// <summary>
    /// Remembers the day of the first launch.
    /// </summary>
    public static void init()
    {
        if (string.IsNullOrEmpty(PlayerPrefs.GetString(Pref_FirstDay, string.Empty)))
        {
            PlayerPrefs.SetString(Pref_FirstDay, dayString(DateTime.Now));
        }
    }

    public static bool isDailyLoginAvailable()
    {
        return PlayerPrefs.GetString(Pref_LastClaimDay, string.Empty) != dayString(DateTime.Now);
    }

    public static bool isFirstDay()
    {
        return PlayerPrefs.GetString(Pref_FirstDay, string.Empty) == dayString(DateTime.Now);
    }

    /// <summary>
    /// The day of the run that today's reward is (0-based); after today's claim, the claimed day.
    /// </summary>
    public static int getTodayIndex()
    {
        string last = PlayerPrefs.GetString(Pref_LastClaimDay, string.Empty);
        int lastIndex = PlayerPrefs.GetInt(Pref_LastClaimIndex, -1);
        if (last == dayString(DateTime.Now))
        {
            return lastIndex;
        }
        if (last == dayString(DateTime.Now.AddDays(-1)) && lastIndex + 1 < DAILY_LOGIN_MAX_DAY)
        {
            return lastIndex + 1;
        }
        return 0;
    }

    public static int getTodayCoins()
    {
        return JsonManager.Instance.getDailyLoginCoinsList()[getTodayIndex()];
    }

    /// <summary>
    /// Records the claim of that day; the coins fly to the counter from the pop-up.
    /// </summary>
    public static void onFinishPop(int dayIndex)
    {
        PlayerPrefs.SetString(Pref_LastClaimDay, dayString(DateTime.Now));
        PlayerPrefs.SetInt(Pref_LastClaimIndex, dayIndex);
        PlayerPrefs.Save();

        DailyRewardStruct reward = new DailyRewardStruct();
        reward.user_id = PlayerPrefs.GetString("user_id", string.Empty);
        reward.day = dayIndex + 1;
        reward.coins = JsonManager.Instance.getDailyLoginCoinsList()[dayIndex];
        Blog.Instance.uploadDailyReward(reward);
    }

    static string dayString(DateTime time)
    {
        return time.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    }
}
