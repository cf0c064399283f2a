using UnityEngine;

/// <summary>
/// The player's coins, kept in PlayerPrefs, and the coin amounts the game pays.
/// </summary>
public class CurrencyController
{
    public static string PrefKey_Coins = "Coins";
    public static int DEFAULT_COINS = 200;

    /// <summary>
    /// A new player starts with DEFAULT_COINS.
    /// </summary>
    public static int getCoins()
    {
        return PlayerPrefs.GetInt(PrefKey_Coins, DEFAULT_COINS);
    }

    /// <summary>
    /// Stores the balance and shows it on the coin counters of the main menu and the level pass.
    /// </summary>
    public static void setCoins(int coins)
    {
        PlayerPrefs.SetInt(PrefKey_Coins, coins);
        if (UIManager.Instance == null)
        {
            return;
        }
        BaseUI ui;
        string text = MathHelper.Instance.Get888Comma888FormatString(coins);
        if (UIManager.Instance.DicUI.TryGetValue(UIManager.Instance.MainUIName, out ui) && ui != null)
        {
            ((MainUI)ui).TotalCoinsText.text = text;
        }
        if (UIManager.Instance.DicUI.TryGetValue(UIManager.Instance.PopupLevelPassUIName, out ui) && ui != null)
        {
            ((PopupLevelPassUI)ui).TotalText.text = text;
        }
    }

    public static void increaseCoins(int coins)
    {
        setCoins(getCoins() + coins);
    }

    public static int getCoinsPerHint()
    {
        return 25;
    }

    public static int getCoinsEachExtraWord()
    {
        return 2;
    }

    public static int getCoinsEachRewardCharacter()
    {
        return 5;
    }

    public static int getCoinsByNotification()
    {
        return 25;
    }
}
