public class ScoreController
{
    public static int getTotoalScore()
    {
        throw new System.NotImplementedException("issue 4 Play a level");
    }
}
