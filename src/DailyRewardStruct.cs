/// <summary>
/// Daily reward row, posted as JSON to wordcourse/insertdaily by Blog.uploadDailyReward.
/// </summary>
[System.Serializable]
public class DailyRewardStruct
{
}
