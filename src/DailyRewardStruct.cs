/// <summary>
/// Daily reward row, posted as JSON to wordcourse/insertdaily by Blog.uploadDailyReward.
/// </summary>
[System.Serializable]
public class DailyRewardStruct
{
    public string user_id;
    public int day;
    public int coins;
}
