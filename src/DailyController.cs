using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The daily puzzle: unlocked from a level on, one a day, keyed by its date as the daily lists
/// write it.
/// </summary>
public class DailyController
{
    public static int DAILY_START_LEVEL = 5;

    /// <summary>
    /// Prefix of the key, with the language index, holding the date of the last daily puzzle
    /// finished.
    /// </summary>
    public static string PrefKey_DailyFinishDate = "DailyFinishDate";

    public static int getStartLevel()
    {
        return DAILY_START_LEVEL;
    }

    public static string getTodayDateString()
    {
        return DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// True until today's puzzle of the current language is finished.
    /// </summary>
    public static bool isTodayAvailable()
    {
        return PlayerPrefs.GetString(PrefKey_DailyFinishDate + JsonManager.Instance.GetLanguageIndex(), string.Empty) != getTodayDateString();
    }

    /// <summary>
    /// Prefix of the key, with the language index and the date, holding the steps left in that
    /// day's puzzle.
    /// </summary>
    public static string PrefKey_StepsLeft = "DailyStepsLeft";

    /// <summary>
    /// The steps left in today's puzzle; it starts with one step for each of its words.
    /// </summary>
    public static int getInitStepsLeft(GameLevel level)
    {
        return PlayerPrefs.GetInt(PrefKey_StepsLeft + JsonManager.Instance.GetLanguageIndex() + getTodayDateString(), level.wordsList.Count);
    }

    public static void setStepsLeft(int steps)
    {
        PlayerPrefs.SetInt(PrefKey_StepsLeft + JsonManager.Instance.GetLanguageIndex() + getTodayDateString(), steps);
    }

    public static void setTodayFinished()
    {
        PlayerPrefs.SetString(PrefKey_DailyFinishDate + JsonManager.Instance.GetLanguageIndex(), getTodayDateString());
    }

    /// <summary>
    /// Prefix of the key, with the language index and the date, holding the cells whose bees were
    /// caught in that day's puzzle, each as x&y followed by |.
    /// </summary>
    public static string PrefKey_BeeCatched = "DailyBeeCatched";

    public static int COINS_PER_BEE = 10;

    static string[] getBeeCatchedCells()
    {
        return PlayerPrefs.GetString(PrefKey_BeeCatched + JsonManager.Instance.GetLanguageIndex() + getTodayDateString(), string.Empty).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// The bees caught in today's puzzle of the current language; the level pass pop-up reads it
    /// after every level.
    /// </summary>
    public static int getBeeCatched()
    {
        return getBeeCatchedCells().Length;
    }

    public static bool isBeeCatched(int x, int y)
    {
        return Array.IndexOf(getBeeCatchedCells(), x + "&" + y) >= 0;
    }

    public static void setBeeCatched(int x, int y)
    {
        string key = PrefKey_BeeCatched + JsonManager.Instance.GetLanguageIndex() + getTodayDateString();
        PlayerPrefs.SetString(key, PlayerPrefs.GetString(key, string.Empty) + x + "&" + y + "|");
    }

    public static int getCoinsPerBee()
    {
        return COINS_PER_BEE;
    }
}
