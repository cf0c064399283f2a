using UnityEngine;

/// <summary>
/// Lays out the level being played (CurrLevel of the language, or today's daily when mIsDaily).
/// </summary>
public class GameLevelController
{
    private static GameLevelController instance = null;

    public static bool IsLastShowAds = false;

    public bool mIsDaily = false;
    public GameLevel curGameLevel;
    public int dailyStepsLeft;
    public string nextWord;

    public static GameLevelController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameLevelController();
            }
            return instance;
        }
    }

    /// <summary>
    /// The number of levels passed in the current language.
    /// </summary>
    public static int getMaxLevel()
    {
        return PlayerPrefs.GetInt("MaxLevel" + JsonManager.Instance.GetLanguageIndex(), 0);
    }

    /// <summary>
    /// The level being played in the current language, 0-based; a daily puzzle has no number of its own.
    /// </summary>
    public static int getCurLevel(bool isDaily)
    {
        return PlayerPrefs.GetInt("CurrLevel" + JsonManager.Instance.GetLanguageIndex(), 0);
    }

    public static void saveCurLevel(bool isDaily, int level)
    {
        PlayerPrefs.SetInt("CurrLevel" + JsonManager.Instance.GetLanguageIndex(), level);
    }

    public void InitLevel()
    {
        throw new System.NotImplementedException("issue 4 Play a level");
    }

    public void StartNextLevel()
    {
        throw new System.NotImplementedException("issue 4 Play a level");
    }

    public void changeCellTouchState(Cell cell)
    {
        throw new System.NotImplementedException("issue 6 Daily puzzle");
    }
}
