using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One day's slot of PopUpDailyRewardUI: a claimed mark for days already taken and a highlight
/// for today.
/// </summary>
public class DailyItem : MonoBehaviour
{
    public Text CoinsNum;
    public Text DayText;
    public Transform CoinsParent;
    public GameObject ReceivedMark;
    public GameObject CurrentMark;

    public void NoReceive()
    {
        ReceivedMark.SetActive(false);
        CurrentMark.SetActive(false);
    }

    public void Receive()
    {
        ReceivedMark.SetActive(true);
        CurrentMark.SetActive(false);
    }

    public void Current()
    {
        ReceivedMark.SetActive(false);
        CurrentMark.SetActive(true);
    }
}
