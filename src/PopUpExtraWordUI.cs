/*
 * Shows the extra-word progress panel for the current language and lets the player claim its
 * reward. Show reads progress and target from PlayerPrefs keys suffixed with the language index,
 * fills the bar, and lists the found extra words from a reusable pool of prefab copies. Line
 * dragging stays off until Hide. Claiming pays coins for a full target, carries any surplus
 * progress forward and advances the stored extra-word index. The Break and Description panels swap
 * by collapsing one to zero width and growing the other in the tween's completion callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopUpExtraWordUI : BaseUI
{
    public Image ProgressIcon;
    public Text ProgressValue;
    public Button ClaimObj;

    private int CurrPorgress;
    private int CurrMaxProgress;
    public SpriteFrame ClaimFram;
    public GameObject Front;
    public GameObject Break;
    public GameObject Description;

    public RectTransform Grid;
    float timer = 0.1f;
    PlayUI playUI;
    int ExtraWordcount = 5;

    public GameObject Prefab;
    public Transform Parent;
    public List<string> extraWords = new List<string>();
    List<GameObject> listScript = new List<GameObject>();
    public override void Show()
    {
        playUI = UIManager.Instance.DicUI[UIManager.Instance.PlayUIName] as PlayUI;
        base.Show();
        Init();
        CreateExtraWord();
        LineDrawer.instance.IsDrag = false;
        Break.SetActive(true);
    }

    public override void Hide()
    {
        // Puts the panels back to their opening state: the description is collapsed, and Break is
        // full size but inactive until the next Show turns it on.
        Description.transform.localScale = new Vector3(0, 1f, 1f);
        Break.transform.localScale = Vector3.one;
        Break.SetActive(false);
        Front.transform.localScale = Vector3.zero;
        LineDrawer.instance.IsDrag = true;
        base.Hide();
    }

    public void OnPressClaimHandler()
    {
        // The reward is coins per word times the target, not times the current progress.
        playUI.CoinsAniScript.PlayGetCoinsEct(CurrencyController.getCoinsEachExtraWord() * CurrMaxProgress);
        // Surplus progress carries over: progress 7 against a target of 5 stores 2, and anything
        // at or below the target stores 0.
        if (CurrPorgress - CurrMaxProgress <= 0) PlayerPrefs.SetInt("ExtraWordPorgress" + JsonManager.Instance.GetLanguageIndex(), 0);
        else PlayerPrefs.SetInt("ExtraWordPorgress" + JsonManager.Instance.GetLanguageIndex(), CurrPorgress - CurrMaxProgress);
        var ExtraWordIndex = PlayerPrefs.GetInt("ExtraWordIndex"+ JsonManager.Instance.GetLanguageIndex()) ;
        PlayerPrefs.SetInt("ExtraWordIndex" + JsonManager.Instance.GetLanguageIndex(), ExtraWordIndex + 1);
        playUI.UpdateExtraProgress();
        Blog.Instance.extra_hint++;
        Blog.Instance.extra_coin += (CurrencyController.getCoinsEachExtraWord() * CurrMaxProgress);
        ClaimObj.enabled = false;
        ClaimFram.setEnable(false);
        Hide();
    }

    public void OnPressCloseHandler()
    {
        Hide();
    }

    void Init()
    {
        CurrPorgress = PlayerPrefs.GetInt("ExtraWordPorgress" + JsonManager.Instance.GetLanguageIndex());
        CurrMaxProgress = PlayerPrefs.GetInt("ExtraWordMaxProgress" + JsonManager.Instance.GetLanguageIndex());
        // For example, 3 of 5 fills 0.6 of the bar.
        ProgressIcon.fillAmount = (float)CurrPorgress / (float)CurrMaxProgress;
        ProgressValue.text = CurrPorgress + " / " + CurrMaxProgress;
        // Claim becomes active only once progress reaches the target.
        if (CurrPorgress >= CurrMaxProgress)
        {
            ClaimObj.enabled = true;
            ClaimFram.setEnable(true);
        }
        else
        {
            ClaimObj.enabled = false;
            ClaimFram.setEnable(false);
        }
    }

    public void ShowBreak()
    {
        iTween.ScaleTo(Break, iTween.Hash("time", timer, "easeType", iTween.EaseType.easeOutBack, "scale", Vector3.one));
    }

    public void OnPressBackBreakHandler()
    {
        // Collapses whichever panel is showing (Description when it is at full width, otherwise
        // Break); ShowBreak then grows Break back in the completion callback.
        iTween.ScaleTo(Description.transform.localScale.x == 1f ? Description : Break, iTween.Hash("time", timer, "easeType", iTween.EaseType.easeOutBack, "scale", new Vector3(0, 1f, 1f),"oncomplete","ShowBreak","oncompletetarget",this.gameObject));
    }

    public void OnPressDescriptionHandler()
    {
        // Break collapses first, and the completion callback grows Description, so the two panels
        // never show together.
        iTween.ScaleTo(Break, iTween.Hash("time", timer, "easeType", iTween.EaseType.easeOutBack, "scale", new Vector3(0, 1f, 1f), "oncomplete", "ShowDescription", "oncompletetarget", this.gameObject));
    }

    public void ShowDescription()
    {
        iTween.ScaleTo(Description, iTween.Hash("time", timer, "easeType", iTween.EaseType.easeOutBack, "scale", Vector3.one));
    }

    void CreateExtraWord()
    {
        extraWords = ExtraWord.instance.extraWords;
        int i = 0;
        int count = extraWords.Count;

        if (count > 18)
        {
            int toBigNum = (count - 18) % 3 == 0 ? (count - 18) / 3 : (count - 18) / 3 + 1;
            // Two words a row, the last row maybe half full. For example, 7 words gives 4 rows of
            // 40, which is 160.
            Grid.sizeDelta = new Vector2(Grid.sizeDelta.x, Mathf.CeilToInt(count / 2f) * 40);
        }
        Grid.sizeDelta = new Vector2(Grid.sizeDelta.x, Mathf.CeilToInt(count / 2f) * 40);

        Grid.anchoredPosition3D = new Vector3(0, 0, 0);


        // The pool only grows. i follows j, and when it reaches the pool size a new prefab copy is
        // made and added; otherwise the existing copy is relabelled.
        for (int j = 0; j < count; j++)
        {
            if (i == listScript.Count)
            {
                GameObject obj = Instantiate(Prefab, Parent);
                obj.SetActive(true);
                obj.transform.localScale = Vector3.one;
                listScript.Add(obj);
                listScript[i].GetComponentInChildren<Text>().text = extraWords[j];
            }
            else
            {
                listScript[i].GetComponentInChildren<Text>().text = extraWords[j];
            }
            listScript[i].gameObject.SetActive(true);
            i++;
        }
        // Pool entries past the current word count are hidden rather than destroyed, so a later
        // Show can reuse them.
        for (int j = extraWords.Count; j < listScript.Count; j++)
        {
            listScript[j].gameObject.SetActive(false);
        }
        // Scrolls the grid back to the top of the list.
        Grid.anchoredPosition = new Vector2(0, 0);
    }
}
