public class DailyController
{
    public static int getStartLevel()
    {
        throw new System.NotImplementedException("issue 3 Start");
    }

    public static string getTodayDateString()
    {
        throw new System.NotImplementedException("issue 3 Start");
    }

    public static bool isTodayAvailable()
    {
        throw new System.NotImplementedException("issue 3 Start");
    }

    public static int getInitStepsLeft(GameLevel level)
    {
        throw new System.NotImplementedException("issue 6 Daily puzzle");
    }

    public static int getBeeCatched()
    {
        throw new System.NotImplementedException("issue 6 Daily puzzle");
    }

    public static int getCoinsPerBee()
    {
        throw new System.NotImplementedException("issue 6 Daily puzzle");
    }
}
