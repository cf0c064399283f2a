/*
 * Drives the main menu: fades its graphics in and out, runs the entry animations, and shows the
 * daily puzzle button and a one-time daily guide. Show sets every NeedSetAlpha graphic to
 * transparent and sets IsShow; Update raises alpha 0.06 per frame and, at full alpha, plays
 * staggered entry animations. Hide sets IsHide; the fade-out ends in HideObj, which resets the
 * animated pieces and deactivates the menu. FixedUpdate times the guide's fade-in via GuideState,
 * and half a second after Show one of three login popups or checks runs.
 */
using System.Collections;

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainUI : BaseUI
{
    public GameObject FinishDalyPuzzle;
    public GameObject DaluPuzzle;
    public GameObject DaluPuzzleMes;
    public Image Language;
    public MaskableGraphic[] NeedSetAlpha;

    public Animation LeftTopAni, ShopAni, PlayAni, DailyAni;

    public CoinsAniManager CoinsScript;

    public Text TotalCoinsText;
    public Animator CoinsIconAni, CoinsTextAni;

    public Text GuideTitle;
    public Image GuideTitleBG;
    public Image GuideBG;
    public Button GuideBtn;

    /// <summary>
    /// -1 means no guide, 1 means the guide is fading in, 2 means it is fully shown.
    /// </summary>
    private int GuideState = -1;

    private float lastShowBackGroundTime = -10;
    private float showBackGroundTimeDeltaTime = 0.3f;

    private float showHintTextTime = 0.7f;

    private bool IsShow,IsHide;
    private float showTimeDeltaTime;
	private float hideTimeDeltaTime = 1f;


    public override void Show()
    {
		hideTimeDeltaTime = 1f;
        showTimeDeltaTime = 0;
        // A fade-out still running stops, so it does not hide the menu just shown.
        IsHide = false;
        refreshDailyButton();
        UpdateLanguageIcon();
        gameObject.SetActive(true);
        for(int i = 0; i < NeedSetAlpha.Length; i++)
        {
            // Starting at zero lets the fade in Show_Alpha begin from fully transparent.
            NeedSetAlpha[i].SetColorAlpha(0f);
        }
        TotalCoinsText.text = MathHelper.Instance.Get888Comma888FormatString(CurrencyController.getCoins());
        IsShow = true;
        CheckDailyGuide();

        StartCoroutine(delayPopupDailyUI());
    }
    public override void Hide()
    {
        IsHide = true;
    }
    IEnumerator delayPopupDailyUI()
    {
        yield return new WaitForSeconds(0.5f);

        // Only one branch runs: the daily login popup comes first, then new-day promotions (flag
        // cleared so they run once), otherwise the shop check.
        if (DailyLoginController.isDailyLoginAvailable())
        {
            StartCoroutine(UIManager.Instance.PopupDailyLoginUI());
        }
        else if (UIManager.Instance.IsNewDayOrNewAwake)
        {
            PromotionsManager.Instance.OnGameLoginIn();
            UIManager.Instance.IsNewDayOrNewAwake = false;
        }
        else
        {
            UIManager.Instance.CheckNeedFixShop();
        }
    }

    public void refreshDailyButton()
    {
        DaluPuzzle.SetActive(isDailyEnable());
        FinishDalyPuzzle.SetActive(!DailyController.isTodayAvailable());
    }

    bool isDailyEnable()
    {
        bool isLevelEnable = GameLevelController.getMaxLevel() >= DailyController.getStartLevel();
        GameLevel gameLevel = DictionaryManager.Instance.LoadDailyData();

        // The daily button needs both the unlock level reached and daily data loaded.
        return isLevelEnable && gameLevel != null;
    }

    public void OnPressPlayHanlder()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        GameLevelController.Instance.mIsDaily = false;
        UIManager.Instance.Show("PlayUI");
        Hide();
    }
    public void OnPressDailyHanlder()
    {
        if(DailyController.isTodayAvailable())
        {
            Sound.instance.PlayButton(Sound.Button.Default);
            GameLevelController.Instance.mIsDaily = true;
            GameLevelController.Instance.InitLevel();
            UIManager.Instance.Show("PlayUI");
            Hide();
        }
        else
        {
            DaluPuzzleMes.gameObject.SetActive(true);
        }

        // Pressing the daily button ends the guide whether or not today's puzzle was available.
        if (GuideBG.gameObject.activeSelf)
        {
            HideDailyGuide();
        }
    }
    public void OnPressMainSetting()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        UIManager.Instance.Show("PopUpMainSettingUI");
    }
    public void OnPressShopUIHandler()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        UIManager.Instance.Show("PopUpShopUI");
    }
    public void OnPressCloseMess()
    {
        DaluPuzzleMes.gameObject.SetActive(false);
    }
    public void OnPressLanguage()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        UIManager.Instance.Show("PopUpMainLanguageUI");
    }
    public void UpdateLanguageIcon()
    {
        PopUpMainLanguageUI ui = UIManager.Instance.DicUI["PopUpMainLanguageUI"] as PopUpMainLanguageUI;
        Language.sprite = ui.GetCurrentFlag();
    }
    void Update()
    {
        Show_Alpha();
        Hide_Alpha();
    }

	public void FixedUpdate()
	{
        if (GuideState == 1)
        {
            // lastShowBackGroundTime lies 1.5 s ahead, so the fractions stay negative and Lerp
            // holds 0 until then; then the background fades over 0.3 s, the title fades and grows
            // over the next 0.1 s, and state 2 follows 1.0 s after the start. At 0.15 s in, the
            // background is at 0.5 and the title at 0.
            if (Time.fixedTime - lastShowBackGroundTime < showHintTextTime + showBackGroundTimeDeltaTime)
            {
                float bgAlpha;
                bgAlpha = Mathf.Lerp(0f, 1f, (Time.fixedTime - lastShowBackGroundTime) / showBackGroundTimeDeltaTime);
                GuideBG.SetColorAlpha(bgAlpha);

                float showHintAlpha = Mathf.Lerp(0f, 1f, (Time.fixedTime - lastShowBackGroundTime - showBackGroundTimeDeltaTime) / 0.1f);
                GuideTitleBG.SetColorAlpha(showHintAlpha);
                GuideTitleBG.transform.localScale = new Vector3(showHintAlpha, showHintAlpha, 1f);
            }
            else
            {
                GuideState = 2;
            }
        }
    }
    void Show_Alpha()
    {
        if (IsShow)
        {
            // Alpha grows per frame, not per second, so the fade takes 17 frames (1.02 clamped to
            // 1).
            showTimeDeltaTime += 0.06f;
            float alpha = showTimeDeltaTime > 1 ? 1 : showTimeDeltaTime;
            for(int i = 0; i < NeedSetAlpha.Length; i++)
            {
                NeedSetAlpha[i].SetColorAlpha(alpha);
            }
            // The clamp above makes this exact comparison reach 1.
            if (alpha == 1)
            {
                StartCoroutine(PlayAnimation());
                IsShow = false;
            }
        }
    }

	void Hide_Alpha()
	{
		if (IsHide)
		{
			hideTimeDeltaTime -= 0.06f;
			// Hide always starts from 1 (reset in Show), so the fade-out also takes 17 frames.
			float alpha = hideTimeDeltaTime < 0f ? 0f : hideTimeDeltaTime;
			for(int i = 0; i < NeedSetAlpha.Length; i++)
			{
				NeedSetAlpha[i].SetColorAlpha(alpha);
			}
			if (alpha == 0)
			{
				HideObj();
				IsHide = false;
			}
		}
	}

	public void HideObj()
	{
        // Moving the animated pieces to offset positions and zero scale keeps them out of view
        // until PlayAnimation runs again.
        LeftTopAni.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-220, 0, 0);
        ShopAni.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(222, -13, 0);
        PlayAni.transform.localScale = Vector3.zero;
        DailyAni.transform.localScale = Vector3.zero;
        gameObject.SetActive(false);
	}

	public IEnumerator PlayAnimation()
    {
        LeftTopAni.Play("LeftTop");
        ShopAni.Play("Shop");
        // The waits stagger the buttons: top-left and shop together, play 0.3 s later, daily 0.2 s
        // after that.
        yield return new WaitForSeconds(0.3f);
        PlayAni.Play("Play");
        yield return new WaitForSeconds(0.2f);
        DailyAni.Play("Play");
    }

    private void CheckDailyGuide()
    {
        // The guide is skipped if daily is off, the PlayerPrefs flag shows it was seen, or the
        // daily login popup will appear.
        if(!isDailyEnable() || PlayerPrefs.GetInt("TutorialMainDaily",0) != 0 || DailyLoginController.isDailyLoginAvailable())
        {
            GuideState = -1;
            return;
        }
        GuideState = 1;
        lastShowBackGroundTime = Time.fixedTime + 1.5f;

        GuideBG.gameObject.SetActive(true);
        GuideTitleBG.gameObject.SetActive(true);
        GuideTitle.gameObject.SetActive(true);
        GuideBtn.gameObject.SetActive(true);

        // As a child of GuideBG the daily button is drawn over the guide background instead of
        // being hidden by it.
        DaluPuzzle.transform.SetParent(GuideBG.transform);

        GuideTitle.text = LocalizedLanguage.Instance.GetLocalStr("daily_hint", "");
    }

    void HideDailyGuide()
    {
        // Saving the flag makes CheckDailyGuide skip the guide on later shows.
        PlayerPrefs.SetInt("TutorialMainDaily", 1);
        GuideBG.gameObject.SetActive(false);
        GuideTitleBG.gameObject.SetActive(false);
        DaluPuzzle.transform.parent = this.transform;
    }
    public void OnPressGuideBtn()
    {
        HideDailyGuide();
    }
}
