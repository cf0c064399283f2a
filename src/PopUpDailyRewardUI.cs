/*
 * Shows the daily login calendar and animates today's coin reward. Show fills every day slot from
 * the controller's day index and the coin list, then reveals the claim button after 2.3 seconds.
 * Pressing claim reports the day to the controller and flies five coin sprites from today's slot
 * to the coin counter. iTween calls MoveFinish as each coin lands: the first landing hands the
 * coins to the counter, and the fifth hides the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopUpDailyRewardUI : BaseUI
{
    public int dayNum;
    int coins;
    public List<DailyItem> DailyItems = new List<DailyItem>();
    public Animation BtnAni;
    List<int> CoinsList = new List<int>();
    public List<GameObject> Coins = new List<GameObject>();
    public Button ClaimBtn;
    CoinsAniManager CoinsScript;
    int IconIndex = 0;
    Vector3 DefalutPos;

    public override void Show()
    {
        // Re-enabled on each Show because a claim disables it, which stops a second claim while
        // coins are flying.
        ClaimBtn.enabled = true;
        CoinsScript = UIManager.Instance.CoinsScript();
        CoinsList = JsonManager.Instance.getDailyLoginCoinsList();
        Init();
        base.Show();
        // The button stays at zero scale until the delayed "Show" animation grows it.
        BtnAni.transform.localScale = Vector3.zero;
        StartCoroutine(WaitShowReceiveBtn());
    }

    public override void Hide()
    {
        base.Hide();
    }

    void Update()
    {
        CoinsScript = UIManager.Instance.CoinsScript();
    }

    void Init()
    {
        dayNum = DailyLoginController.getTodayIndex();
        coins = DailyLoginController.getTodayCoins();
        // CoinsList is indexed by slot, so it needs an entry for each slot. Slots before today
        // show as received and today as current, while later slots keep the reset state from
        // NoReceive.
        for (int i = 0; i < DailyItems.Count; i++)
        {
            DailyItems[i].NoReceive();
            DailyItems[i].CoinsNum.text = CoinsList[i].ToString();
            DailyItems[i].DayText.text = (i + 1) + " " + LocalizedLanguage.Instance.GetLocalStr("dailyReward_Day", string.Empty);
            if (i < dayNum)
            {
                DailyItems[i].Receive();
            }
            else if (i == dayNum)
            {
                DailyItems[i].Current();
            }
        }
    }

    public IEnumerator WaitShowReceiveBtn()
    {
        yield return new WaitForSeconds(2.3f);
        BtnAni.Play("Show");
    }
    
    public void OnPressReceiveHandler()
    {
        ClaimBtn.enabled = false;
        // Only day indexes 0 to 6 start the reward and report the day.
        if (dayNum >= 0 && dayNum <= 6)
        {
            StartCoroutine(WaitForDailyReward());
            DailyLoginController.onFinishPop(dayNum);
        }
    }

    public IEnumerator WaitForDailyReward()
    {
        IconIndex = 0;
        for (int i = 0; i < 5; i++)
        {
            Coins[i].SetActive(true);
            // Each coin is parented to today's slot and then moved to the counter's parent,
            // keeping its world position. All five therefore start at the same point in the
            // counter's local space, so one stored position serves every coin.
            Coins[i].transform.SetParent(DailyItems[dayNum].CoinsParent);
            Coins[i].transform.localPosition = new Vector3(0, 30, 0);
            Coins[i].transform.SetParent(CoinsScript.ParentTF);
            DefalutPos = Coins[i].transform.localPosition;
            iTween.MoveTo(Coins[i], iTween.Hash("time", 1f, "position", CoinsScript.CoinsIcon.transform.localPosition, "isLocal", true, "oncomplete", "MoveFinish", "oncompletetarget", this.gameObject));
            yield return new WaitForSeconds(0.1f);

        }
    }

    /// <summary>
    /// The flights all last 1 second and start 0.1 s apart, so they land in launch order.
    /// IconIndex, counted up here, therefore names the coin that just landed.
    /// </summary>
    void MoveFinish()
    {
        Coins[IconIndex].transform.localPosition = DefalutPos;
        Coins[IconIndex].SetActive(false);
        if (IconIndex == 0)
        {
            CoinsScript.SetParameter(true, coins);
        }
        else if (IconIndex == 4)
        {
            Hide();
        }
        IconIndex++;
    }
}
