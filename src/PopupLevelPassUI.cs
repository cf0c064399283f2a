/*
 * Runs the level-complete screen. InitData is called before Show and sets the score range, bee
 * count and title; daily levels also add bee coins there. Show starts the UI animation and two
 * timers. After 0.8 s the Spine title plays "appear", and its completion, handled in Start, starts
 * the score count and leads to the "end" animation, with an "adle" step first on the furthest
 * level. After 2.8 s extra-word icons fly to the coin counter, and then the next button or the bee
 * count appears. Update drives both counts and, after OnPressNextLevel, the fade that calls
 * HideUI.
 */
using Spine;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupLevelPassUI : BaseUI
{
    public bool ChangeScore;
    private bool ChangeBeeNum;
    private float ScoreLasttime = -1f;
    private float BeeLasttime = -1f;

    public Animation UIAni;
    public List<Sprite> TitleSprs = new List<Sprite>();
    public Image TitleIcon;
    public Text ScoreText;
    public Text LevelText;
    public GameObject BeeObj;
    public GameObject BeeIcon;
    public Text BeeNumText;
    public Text BeeCoinsText;
    public Animation Next;
    public Animation DailyNext;
    public bool isStage;
    public bool isDaily;
    public GameObject Light;
    public GameObject Level;
    PlayUI playui;
    int WordNum;
    int Beenum;
    public MaskableGraphic[] NeedSetAlpha;
    float hideTimeDeltaTime = 1f;
    public GameObject ShopObj;
    public GameObject ExtraWordObj;
    bool IsHide;
    private WaitForSeconds waitForSeconds_5 = new WaitForSeconds(0.5f);
    [Header("Graphics")]
    public SkeletonAnimation skeletonAnimation;
    long TotalScoreStart;
    long TotalSocreEnd;
    public Transform ShopTF;
    public List<GameObject> ExtraWordIcons = new List<GameObject>();
    int ExtraWordIconIndex;
    public int mExtraWordNum = 0;
    public Animator CoinsIconAni;
    public Animator CoinsTextAni;
    public Text TotalText;
    Vector3[] DefalutPos = new Vector3[5];

    #region override
    void Start()
    {
        // The handler runs on every Spine completion, so it branches on the current animation
        // name; completions of "end" do nothing.
        skeletonAnimation.state.Complete += (TrackEntry trackEntry) =>
        {
            if (skeletonAnimation.AnimationName == "appear")
            {
                ChangeScore = true;
                // Only when the stored current level equals the stored max level does "adle" play
                // before the ending.
                if (IsFurthestLevel())
                {
                    skeletonAnimation.AnimationName = "adle";
                    skeletonAnimation.timeScale = 1.2f;
                }
                else
                {
                    ShowFinalAni();
                }
            }
            else if (skeletonAnimation.AnimationName == "adle")
            {
                ShowFinalAni();
            }
        };
    }

    public override void Show()
    {
        LineDrawer.instance.IsDrag = false;
        // Restarts the fade from full opacity; the fade lowers this value by 0.06 each frame.
        hideTimeDeltaTime = 1f;
        TotalText.text = MathHelper.Instance.Get888Comma888FormatString(CurrencyController.getCoins());
        playui = UIManager.Instance.DicUI[UIManager.Instance.PlayUIName] as PlayUI;
        gameObject.SetActive(true);
        skeletonAnimation.gameObject.SetActive(false);
        Next.transform.localScale = Vector3.zero;
        DailyNext.transform.localScale = Vector3.zero;
        for (int i = 0; i < NeedSetAlpha.Length; i++)
        {
            NeedSetAlpha[i].SetColorAlpha(1);
        }
        Sound.instance.Play(Sound.Others.Win);
        // The shop and extra-word objects appear only when extra words were found.
        if (mExtraWordNum == 0)
        {
            ShopObj.SetActive(false);
            ExtraWordObj.SetActive(false);
        }
        else
        {
            ShopObj.SetActive(true);
            ExtraWordObj.SetActive(true);
        }
        Light.gameObject.SetActive(true);
        UIAni.CrossFade("Show");
        StartCoroutine(TitlePlayFinish());
        StartCoroutine(UIAniPlayFinish());
    }



    /// <summary>
    /// Left empty: the screen closes through the fade in SetAlpha, which calls HideUI.
    /// </summary>
    public override void Hide()
    {
    }

    void Update()
    {
        SetAlpha();
        if (ChangeScore)
        {
            if (ScoreLasttime < 0)
            {
                ScoreLasttime = Time.time;
            }
            // Speed grows with the word count. For example, 10 words gives 5 × 5 = 25 points per
            // second, so it ends in 0.4 seconds, as does a single word at 2.5 points per second.
            int t = (int)((Time.time - ScoreLasttime) * 5 * (WordNum / 2f));
            ScoreText.gameObject.SetActive(true);
            // When WordNum is 0, t is 0 and the count ends on the first frame.
            if (t >= WordNum)
            {
                ScoreText.text = (TotalScoreStart + WordNum).ToString();
                ScoreLasttime = -1;
                ChangeScore = false;
            }
            else
            {
                ScoreText.text = (TotalScoreStart + t).ToString();
            }
        }
        if (ChangeBeeNum)
        {
            if (BeeLasttime < 0)
            {
                BeeLasttime = Time.time;
            }
            // Bees count up at 5 per second, so 3 bees finish in 0.6 s.
            int t = (int)((Time.time - BeeLasttime) * 5);
            if (t >= Beenum)
            {
                BeeLasttime = -1;
                BeeNumText.text = "x" + Beenum.ToString();
                // The coroutine clears ChangeBeeNum before its first yield, so only one copy
                // starts.
                StartCoroutine(WaitBeeNumChangeFInish());
            }
            else
            {
                BeeNumText.text = "x" + t.ToString();
            }
        }
    }

    private void SetAlpha()
    {
        if (IsHide)
        {
            // Starting from 1, alpha reaches 0 after 17 frames (1 − 17 × 0.06 falls below 0 and
            // clamps). The screen then closes once.
            hideTimeDeltaTime -= 0.06f;
            float alpha = hideTimeDeltaTime < 0 ? 0 : hideTimeDeltaTime;
            for (int i = 0; i < NeedSetAlpha.Length; i++)
            {
                NeedSetAlpha[i].SetColorAlpha(alpha);
            }
            if (alpha == 0)
            {
                HideUI();
                IsHide = false;
            }
        }
    }
    #endregion

    private IEnumerator WaitBeeNumChangeFInish()
    {
        ChangeBeeNum = false;
        yield return waitForSeconds_5;
        DailyNext.gameObject.SetActive(true);
        DailyNext.CrossFade("Btn_Show");
    }


    public void InitData(int wordNum, bool isdaily,int type)
    {
        // The stored total already includes this level's words, so the count runs from the total
        // minus wordNum up to the total.
        TotalScoreStart = ScoreController.getTotoalScore() - wordNum;
        TotalSocreEnd = ScoreController.getTotoalScore();
        WordNum = wordNum;
        Beenum = DailyController.getBeeCatched();
        int coinsForBees = DailyController.getBeeCatched() * DailyController.getCoinsPerBee();
        if (isdaily)
        {
            // Bee coins are credited only on daily levels, but the text always shows the amount.
            CurrencyController.increaseCoins(coinsForBees);
        }
        BeeCoinsText.text = "+" + coinsForBees.ToString();
        isDaily = isdaily;
        LevelText.gameObject.SetActive(false);
        // type picks the title sprite, so it must be a valid index into TitleSprs.
        TitleIcon.sprite = TitleSprs[type];
        BeeObj.SetActive(false);
        LevelText.text = LocalizedLanguage.Instance.GetLocalStr("level", string.Empty) + "-" + PlayerPrefs.GetInt("CurrLevel" + JsonManager.Instance.GetLanguageIndex(), 0);
    }

    public void OnPressNextLevel()
    {
        IsHide = true;
        skeletonAnimation.gameObject.SetActive(false);
        ScoreText.gameObject.SetActive(false);
        Light.transform.localScale = Vector3.zero;
        Light.gameObject.SetActive(false);
    }

    public IEnumerator UIAniPlayFinish()
    {
        yield return new WaitForSeconds(2.8f);
        iTween.ScaleTo(Level, iTween.Hash("time", 0.5f, "easeType", iTween.EaseType.easeOutBack, "scale", Vector3.one));
        if (mExtraWordNum > 0)
        {
            StartCoroutine(WaitForExtraWordReward());
        }
        else
        {
            ShowNextBtn();
        }
    }

    public void ShowNextBtn()
    {
        if (isDaily)
        {
            // Daily levels count bees first, and DailyNext appears once that count ends.
            ChangeBeeNum = true;
            BeeObj.SetActive(true);
            Next.gameObject.SetActive(false);
        }
        else
        {
            BeeObj.SetActive(false);
            Next.gameObject.SetActive(true);
            DailyNext.gameObject.SetActive(false);
            Next.CrossFade("Btn_Show");
            LevelText.gameObject.SetActive(true);
        }
    }

    public void HideUI()
    {
        ScoreText.gameObject.SetActive(false);
        GameLevelController.Instance.mIsDaily = false;
        playui.FreeHintsAndStarsUIShow();
        LineDrawer.instance.IsDrag = true;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// At most five icons fly, though the payment on the last landing covers every extra word.
    /// </summary>
    public IEnumerator WaitForExtraWordReward()
    {
        ExtraWordIconIndex = 0;
        count = 0;
        count = Mathf.Min(mExtraWordNum,5);        
        for (int i = 0; i < count; i++)
        {
            ExtraWordIcons[i].SetActive(true);
            // The icon is reparented to ShopTF keeping its world position, so the stored local
            // position is where it returns after landing.
            ExtraWordIcons[i].transform.SetParent(ShopTF);
            DefalutPos[i] = ExtraWordIcons[i].transform.localPosition;
            // The bend point sits halfway, mirrored to negative x, and 50 units below the counter:
            // an icon at x 100 and a counter at x −300 give x −100.
            Vector3 middlePoint = new Vector3((-Mathf.Abs(ExtraWordIcons[i].transform.localPosition.x + CoinsIconAni.transform.localPosition.x)) / 2, CoinsIconAni.transform.localPosition.y - 50, 0);
            Vector3[] waypoint = new Vector3[] {ExtraWordIcons[i].transform.localPosition,middlePoint,CoinsIconAni.transform.localPosition };
            iTween.MoveTo(ExtraWordIcons[i], iTween.Hash("time", 0.7f, "path", waypoint, "isLocal", true, "oncomplete", "MoveFinish", "oncompletetarget", this.gameObject));
            yield return new WaitForSeconds(0.1f);

        }
    }

    /// <summary>
    /// Every flight lasts 0.7 s and they start 0.1 s apart, so they land in order and
    /// ExtraWordIconIndex names the icon that landed. The last landing pays mExtraWordNum × coins
    /// per word and shows the next button.
    /// </summary>
    void MoveFinish()
    {
        ExtraWordIcons[ExtraWordIconIndex].transform.localPosition = DefalutPos[ExtraWordIconIndex];
        ExtraWordIcons[ExtraWordIconIndex].SetActive(false);
        if (ExtraWordIconIndex == (count - 1))
        {
            playui.CoinsAniScript.SetParameter(true, (mExtraWordNum * CurrencyController.getCoinsEachExtraWord()));
            ShowNextBtn();
        }
        ExtraWordIconIndex++;
    }

    /// <summary>
    /// Shared by WaitForExtraWordReward and MoveFinish: the number of icons in flight.
    /// </summary>
    int count = 0;

    public IEnumerator TitlePlayFinish()
    {
        yield return new WaitForSeconds(0.8f);
        skeletonAnimation.gameObject.SetActive(true);
        skeletonAnimation.AnimationName = "appear";
        skeletonAnimation.timeScale = 0.8f;
    }

    bool IsFurthestLevel()
    {
        // Both PlayerPrefs keys carry the language index and default to 0.
        return PlayerPrefs.GetInt("CurrLevel" + JsonManager.Instance.GetLanguageIndex(), 0) == PlayerPrefs.GetInt("MaxLevel"+ JsonManager.Instance.GetLanguageIndex(),0);
    }

    void ShowFinalAni()
    {
        iTween.ScaleTo(Light, iTween.Hash("time", 0.5f, "easeType", iTween.EaseType.easeOutBack, "scale", Vector3.one));
        skeletonAnimation.AnimationName = "end";
        skeletonAnimation.timeScale = 1f;
    }
}
