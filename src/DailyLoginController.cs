public class DailyLoginController
{
    public static int DAILY_LOGIN_MAX_DAY = 7;

    public static void init()
    {
        throw new System.NotImplementedException("issue 3 Start");
    }

    public static bool isDailyLoginAvailable()
    {
        throw new System.NotImplementedException("issue 3 Start");
    }

    public static bool isFirstDay()
    {
        throw new System.NotImplementedException("issue 3 Start");
    }

    public static int getTodayIndex()
    {
        throw new System.NotImplementedException("issue 3 Start");
    }

    public static int getTodayCoins()
    {
        throw new System.NotImplementedException("issue 3 Start");
    }

    public static void onFinishPop(int dayIndex)
    {
        throw new System.NotImplementedException("issue 3 Start");
    }
}
