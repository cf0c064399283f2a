using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One day's slot of PopUpDailyRewardUI.
/// </summary>
public class DailyItem : MonoBehaviour
{
    public Text CoinsNum;
    public Text DayText;
    public Transform CoinsParent;

    public void NoReceive()
    {
        throw new System.NotImplementedException("issue 3 Start");
    }

    public void Receive()
    {
        throw new System.NotImplementedException("issue 3 Start");
    }

    public void Current()
    {
        throw new System.NotImplementedException("issue 3 Start");
    }
}
