using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The play screen: the grid's lines, the pan, the cell effects and the shop icon coins fly to.
/// </summary>
public class PlayUI : BaseUI
{
    public static bool IsNextBigLevel = false;

    public List<LineWord> lines = new List<LineWord>();
    // The board the lines are laid out in; the grid is scaled down to fit its rect.
    public RectTransform LinesTF;
    public GameObject[] CellEct;
    public Transform CellEctTF;
    public Transform ShopTF;
    public Transform ShopIconTF;
    public CoinsAniManager CoinsAniScript;
    public Animation TitleAni;
    public Compliment ComplimentScript;
    public ExtraProgress ExtraProgressScript;
    public BeeManager BeeManagerScript;
    public bool mIsDaily = false;

    public override void Show()
    {
        gameObject.SetActive(true);
        UIManager.IsPlay = true;
        GameLevelController.Instance.InitLevel();
    }

    public override void Hide()
    {
        UIManager.IsPlay = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the extra-word meter: the words found against the current target of the
    /// ExtraWordConfig list.
    /// </summary>
    public void UpdateExtraProgress()
    {
        int lang = JsonManager.Instance.GetLanguageIndex();
        List<int> maxList = JsonManager.Instance.getExtraWordList();
        // Past the end of the list the last target stays.
        int max = maxList[Mathf.Min(PlayerPrefs.GetInt("ExtraWordIndex" + lang), maxList.Count - 1)];
        PlayerPrefs.SetInt("ExtraWordMaxProgress" + lang, max);
        ExtraProgressScript.target = max;
        ExtraProgressScript.current = PlayerPrefs.GetInt("ExtraWordPorgress" + lang);
    }

    public IEnumerator ShowLevelPass()
    {
        // Lets the last word's cells finish their animation first.
        yield return new WaitForSeconds(1f);
        PopupLevelPassUI passUI = UIManager.Instance.DicUI[UIManager.Instance.PopupLevelPassUIName] as PopupLevelPassUI;
        passUI.mExtraWordNum = ExtraWord.instance.extraWords.Count;
        // The title sprite is picked by the number of wrong words, the last sprite for many.
        passUI.InitData(lines.Count, mIsDaily, Mathf.Min(UIManager.Instance.Wrong_Num, passUI.TitleSprs.Count - 1));
        passUI.Show();
        AdsManager.Instance.ShowAd(AdsType.GAME_RESULT);
    }

    public void FreeHintsAndStarsUIShow()
    {
        if (!NotificationManager.Instance.Opened())
        {
            UIManager.Instance.Show(UIManager.Instance.PopUpFreeHintsUIName);
        }
        else
        {
            GameLevelController.Instance.StartNextLevel();
        }
    }

    public void OnPressHint()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        GameLevelController.Instance.ShowHint();
    }

    public void OnPressShuffle()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        Pan.instance.Shuffle();
        Blog.Instance.shuffle++;
        TutorialManager.DealMessage(TutorialMessageType.CLICK_SHUFFLE_BUTTON);
    }

    public void OnPressExtraWord()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        UIManager.Instance.Show(UIManager.Instance.PopUpExtraWordUIName);
    }

    public void OnPressBack()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        Hide();
        UIManager.Instance.Show(UIManager.Instance.MainUIName);
        // A loaded exit ad shows now; otherwise one is requested and shows once loaded.
        AdsManager.Instance.ShowAd(AdsType.GAME_EXIT);
        AdsManager.Instance.LoadAds(UIManager.Instance.gameObject, AdsType.GAME_EXIT);
    }

    public void OnPressLevelList()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        Hide();
        UIManager.Instance.Show(UIManager.Instance.LevelSelectUIUIIName);
    }

    public void OnPressShop()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        UIManager.Instance.Show(UIManager.Instance.ShopUIName);
    }

    void Start()
    {
        UIManager.Instance.DicUI[UIManager.Instance.ShopUIName].OnHideComplete = OnShopHideComplete;
    }

    /// <summary>
    /// Closing the shop on the play screen offers a free hint for a loaded reward video.
    /// </summary>
    void OnShopHideComplete()
    {
        if (gameObject.activeSelf && AdsManager.Instance.isLoaded(AdsType.CLOSE_SHOP_FREE_HINT))
        {
            UIManager.Instance.Show(UIManager.Instance.FreeTipUIName);
        }
    }

    public void OnPressSetting()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        UIManager.Instance.Show(UIManager.Instance.PlaySettingUIName);
    }
}
