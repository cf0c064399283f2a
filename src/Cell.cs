/*
 * A single letter cell of the puzzle grid that shows its letter with Animator and iTween effects,
 * borrows shared effect objects from PlayUI, flies its hint image to the shop icon before starting
 * a coin animation, and switches its bee icon's idle clip every frame in daily mode. playUI is
 * looked up in Start, so PlayFInishEct and CoinsMove depend on Start having run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Cell : MonoBehaviour
{
    public Animation BeeAni;

    public Text letterText;
    public string letter;

    public bool isShown;

    public Animator Letter_Ani;

    /// <summary>
    /// Layout constants for the grid cell size and the gap between cells.
    /// </summary>
    public const float cellSize = 85f;
    public const float cellDelta = 5f;

    public Image HItImage;
    public Image Frame;

    public GameObject CellBG;

    public bool LineIsShow;

    [System.NonSerialized]
    public List<LineWord> lines = new List<LineWord>();


    public float scale = 1;

    private Vector3 originLetterScale;

    private PlayUI playUI;

    private int nCols;
    private int nRows;



    public int dailyTouchState;

    /// <summary>
    /// Plain static ints rather than const; the value chosen is stored in dailyTouchState.
    /// </summary>
    public static int TouchState_None = 0;
    public static int TouchState_NotYet = 1;
    public static int TouchState_Already = 2;

    private Vector3 HitImageDefaultPos;

    public bool IsReward = true;
    private void Start()
    {
        playUI = UIManager.Instance.DicUI[UIManager.Instance.PlayUIName] as PlayUI;
    }

    public void Animate()
    {
        // Records the letter scale before the "IsBig" trigger changes it.
        originLetterScale = letterText.transform.localScale;
        ShowText();
        Letter_Ani.SetTrigger("IsBig");
    }

    public void RepeatAnimate()
    {
        letterText.transform.localScale = Vector3.one;
        // iTween calls SetLetterTextScale on this object when done, so that method's name must
        // match the string; the whole pulse lasts about 0.4 seconds.
        iTween.ScaleTo(letterText.gameObject, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.2f, "oncomplete", "SetLetterTextScale", "oncompletetarget", gameObject));
    }

    void SetLetterTextScale()
    {
        iTween.ScaleTo(letterText.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.2f));
    }

    public void ShowHint()
    {
        // Marks the cell as revealed, plays the reveal, plays effect slot 0 and then tells the
        // controller, which updates the cell's touch state.
        isShown = true;
        originLetterScale = letterText.transform.localScale;
        Animate();
        StartCoroutine(PlayFInishEct(0));
        GameLevelController.Instance.changeCellTouchState(this);
    }

    public void SetText(string c)
    {
        letterText.text = c;
    }

    public bool CheckdailyBeeCatched()
    {
        GameLevel level = GameLevelController.Instance.curGameLevel;
        if (level == null || !GameLevelController.Instance.mIsDaily)
        {
            return false;
        }
        // Bee counts as caught when two or fewer steps are left: 2 returns true, 3 returns false.
        int stepCountLeft = DailyController.getInitStepsLeft(level);

        if(stepCountLeft <= 2)
        {
            return true;
        }
        return false;
    }


    void Update()
    {
        // Runs every frame, so the bee clip follows the step count without any event.
        if (GameLevelController.Instance.mIsDaily && CheckdailyBeeCatched())
        {
            BeeAni.CrossFade("Idle2");
        }
        else
        {
            BeeAni.CrossFade("Idle");
        }
    }

    public void ShowText()
    {
        SetText(letter);
    }

    public IEnumerator PlayFInishEct(int index)
    {
        playUI.CellEct[index].transform.SetParent(transform);
        playUI.CellEct[index].transform.position = transform.position;

        // Halving builds up over calls, because scale is never reset: 1, then 0.5, then 0.25.
        scale *= 0.5f;
        playUI.CellEct[index].transform.localScale = Vector3.one * scale;

        // The effect is shared through PlayUI, so another call with the same index during the 0.5
        // second wait moves that same object.
        playUI.CellEct[index].gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        playUI.CellEct[index].transform.SetParent(playUI.CellEctTF);
        playUI.CellEct[index].transform.position = playUI.CellEctTF.position;

        playUI.CellEct[index].gameObject.SetActive(false);
    }

    public void SetRepeatShow()
    {
        CellBG.SetActive(true);
        StartCoroutine(WaitforDefalutShow());
    }
    IEnumerator WaitforDefalutShow()
    {
        // After 0.5 seconds the background is hidden again and the letter turns white.
        yield return new WaitForSeconds(0.5f);

        CellBG.SetActive(false);
        letterText.color = Color.white;


    }


    public void FanYi()
    {
        // Uses only the first shown line, lowercases its answer and opens a translation page from
        // the game language to the device language.
        for (int i = 0; i < lines.Count; i++)
        {
            if (lines[i].isShown)
            {
                Application.OpenURL("https://translate.google.cn/#" + GetLanguageCode() + "/" + FTNativeUtil.GetNativeLanguageCode() + "/" + lines[i].answer.ToLower());
                break;
            }
        }
    }


    private string GetLanguageCode()
    {
        // Maps the saved language name to a two letter code; an unset or unknown name gives "en".
        if (PlayerPrefs.GetString("Languages") == "English")
        {
            return "en";
        }
        else if (PlayerPrefs.GetString("Languages") == "German")
        {
            return "de";
        }
        else if (PlayerPrefs.GetString("Languages") == "French")
        {
            return "fr";
        }
        else if (PlayerPrefs.GetString("Languages") == "Finland")
        {
            return "fi";
        }
        else if (PlayerPrefs.GetString("Languages") == "Denmark")
        {
            return "da";
        }
        else if (PlayerPrefs.GetString("Languages") == "Sweden")
        {
            return "sv";
        }
        else if (PlayerPrefs.GetString("Languages") == "Norway")
        {
            return "nb";
        }
        else
            return "en";

    }

    public void setCoordinate(int cols, int rows)
    {
        nCols = cols;
        nRows = rows;
    }

    public int getCacheIndex()
    {
        // Packs column and row into one key, for example column 3 and row 7 give 307; this stays
        // unique only while rows are below 100.
        return nCols * 100 + nRows;
    }

    public int getColIndex()
    {
        return nCols;
    }

    public int getRowIndex()
    {
        return nRows;
    }

    public void showDailyIcon()
    {
        BeeAni.gameObject.SetActive(true);
    }

    public void hideDailyIcon()
    {
        BeeAni.gameObject.SetActive(false);
    }

    public void CoinsMove()
    {
        HitImageDefaultPos = HItImage.transform.localPosition;
        // Reparenting to ShopTF puts the local move target in the same space as the shop icon.
        HItImage.transform.SetParent(playUI.ShopTF);

        iTween.MoveTo(HItImage.gameObject, iTween.Hash("position", playUI.ShopIconTF.localPosition, "time", 0.5f, "isLocal", true
             , "oncomplete", "CoinsMoveFinish", "oncompletetarget", gameObject));
    }

    private void CoinsMoveFinish()
    {
        // Adding 0.5 before the int cast rounds to the nearest coin, so 2.6 gives 3.
        playUI.CoinsAniScript.SetParameter(true, (int)(CurrencyController.getCoinsEachRewardCharacter()+0.5f));

        // Returns the hint image to this cell at its stored position and hides it, ready for the
        // next use.
        HItImage.transform.SetParent(transform);
        HItImage.transform.localPosition = HitImageDefaultPos;

        HItImage.gameObject.SetActive(false);
    }
}
