using UnityEngine;

/// <summary>
/// The running total of words found in passed levels.
/// </summary>
public class ScoreController
{
    public static int getTotoalScore()
    {
        return PlayerPrefs.GetInt("TotalScore", 0);
    }

    public static void addScore(int words)
    {
        PlayerPrefs.SetInt("TotalScore", getTotoalScore() + words);
    }
}
