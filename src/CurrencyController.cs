public class CurrencyController
{
    public static int getCoins()
    {
        throw new System.NotImplementedException("issue 3 Start");
    }

    public static void setCoins(int coins)
    {
        throw new System.NotImplementedException("issue 3 Start");
    }

    public static void increaseCoins(int coins)
    {
        throw new System.NotImplementedException("issue 3 Start");
    }

    public static int getCoinsPerHint()
    {
        throw new System.NotImplementedException("issue 4 Play a level");
    }

    public static int getCoinsEachExtraWord()
    {
        throw new System.NotImplementedException("issue 4 Play a level");
    }

    public static int getCoinsEachRewardCharacter()
    {
        throw new System.NotImplementedException("issue 4 Play a level");
    }

    public static int getCoinsByNotification()
    {
        throw new System.NotImplementedException("issue 4 Play a level");
    }
}
