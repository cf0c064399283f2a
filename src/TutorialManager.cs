/*
 * Runs a one-time tutorial overlay on the word-puzzle play screen: it dims the screen, lifts the
 * elements being taught above the dim layer, shows a prompt, and then puts everything back.
 * EnterGame runs once per level and picks a tutorial type from saved progress and the level's
 * lines. ChangeState then moves through SHOWING, WAITING_ACT, DONE and RESET, calling an Enter
 * method for each step. FixedUpdate times the fade-in and fade-out against Time.fixedTime and
 * advances the state when each fade ends. Game events reach the instance through the static
 * DealMessage. Each finished type is saved in PlayerPrefs under its enum name, so it never shows
 * again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;


public class TutorialManager : MonoBehaviour
{
    #region  Object
    /// <summary>
    /// Singleton set by the first Awake. EnterGame clears it before destroying the object once
    /// every tutorial is done, which turns DealMessage into a no-op.
    /// </summary>
    public static TutorialManager Instance = null;
    public GameObject resetBtn;
    public GameObject hintBtn;
    public GameObject settingBtn;
    public GameObject shopBtn;
    public GameObject extraWordBtn;
    /// <summary>
    /// The two arrows are shown only while HINT_RESET waits for the player, and hidden again in
    /// EnterDone.
    /// </summary>
    public GameObject arrowPointHint;
    public GameObject arrowPointShuffle;
    /// <summary>
    /// Full-screen dim layer. Taught elements are reparented under it so they draw above the
    /// dimming, and it temporarily gets a Button so a tap anywhere can dismiss some tutorials.
    /// </summary>
    public Image backGround;
    public Image pointer;
    public Image panTutorial;
    /// <summary>
    /// Holds the inspector color captured in Awake. Only its alpha is changed, so fades keep the
    /// original tint.
    /// </summary>
    public Color backGroundColor;
    /// <summary>
    /// The "WithBtn" title and background are the variants for tutorials dismissed by a tap;
    /// EnterShowing chooses between them and the "NoBtn" pair.
    /// </summary>
    public Text tutorialTitleWithBtn;
    public Image tutorialTitleBGWithBtn;
	//prompt box ( the title)
    public Text tutorialTitleNoBtn;
	//prompt box ( the background)
    public Image tutorialTitleBGNoBtn;
	//prompt box ( button )
    public Button GotitBtn;
    /// <summary>
    /// Fetched in EnterGame. FixedUpdate fades it during SHOWING, so EnterGame must have run before
    /// any tutorial shows.
    /// </summary>
    private Image GotitBG;
    /// <summary>
    /// Reparented onto the background for DAILY_STEP_LEFT; its old parent is kept in originalTF.
    /// </summary>
    public GameObject DailyNumObj;
    #endregion
    #region variable
    private TutorialState mState;
    private TutorialType mType;
    /// <summary>
    /// Points at whichever title and background pair the current tutorial uses; EnterGame and
    /// EnterShowing reassign both together.
    /// </summary>
    private Text tutorialTitle;
    private Image tutorialTitleBG;
    [System.NonSerialized]
    public int tutorialHint = 0;	//how many hints left in this tutorial
    /// <summary>
    /// The line being taught. It drives the pointer path, the cells lifted above the background,
    /// the hint-text position and the fade-out length.
    /// </summary>
    private LineWord currentLine;
    private GameLevel gameLevel;
    private PlayUI playUI;
    private float lastOperaterTime = 0f;
    /// <summary>
    /// Fixed-time stamps at which the fade-in and fade-out start; FixedUpdate measures elapsed time
    /// from them.
    /// </summary>
    private float lastShowBackGroundTime = -10;
    private float lastHideBackGroundTime = -10;
    /// <summary>
    /// Gate for ChangeState: requests are ignored while false. It is set just before each tutorial
    /// starts and cleared in EnterReset.
    /// </summary>
    private bool stateStarted = false;
    /// <summary>
    /// Sibling index the pan is restored to when it returns to the play UI; MoveWordRegion sets it
    /// to 4 whenever it lifts the pan.
    /// </summary>
    private int panIndex = 0;
    private float showBackGroundTimeDeltaTime = 0.25f; //to show background color -> 100%
    private float showHintTextTime = 0.7f;			//time to show the tutorial title
    private float delayShowNextWordSecond = 0.02f;
    /// <summary>
    /// Recomputed by hideBackGround for every tutorial before the fade-out starts.
    /// </summary>
    private float hideBackGroundTimeDeltaTime = 0.30f;	//time to finish the tutorial
    /// <summary>
    /// Keyed by the moved object's GetHashCode, mapping to the parent it must return to.
    /// </summary>
    private Dictionary<int, Transform> originalTF = new Dictionary<int, Transform>();
    #endregion

    /// <summary>
    /// Only the first instance registers itself, hides the background and records its color.
    /// Setting Time.fixedDeltaTime changes the physics step for the whole game to 20 steps per
    /// second, so every fade below advances in 0.05 s steps.
    /// </summary>
    public void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            backGround.gameObject.SetActive(false);
            backGroundColor = backGround.color;
			//to control how fast the pointer is moving
            Time.fixedDeltaTime = 0.05f;
        }
    }

    /// <summary>
    /// Drives both fades. Mathf.Lerp clamps its factor to 0..1, so a negative elapsed time, caused
    /// by EnterShowing placing the start time in the future, keeps everything transparent until the
    /// delay passes. Example for the fade-in: 0.125 s after the start the background is at 0.5
    /// while the title is still 0; at 0.3 s the title is at (0.3 - 0.25) / 0.1 = 0.5. After 0.25 +
    /// 0.7 + 0.05 = 1.0 s the state moves to WAITING_ACT.
    /// </summary>
    public void FixedUpdate()
    {
        if (mType == TutorialType.NONE)
        {
            return;
        }
        //start
        if (mState == TutorialState.SHOWING)
        {
            if (Time.fixedTime - lastShowBackGroundTime < showBackGroundTimeDeltaTime + showHintTextTime + 0.05f)
            {
				//0% ---> 100% in 0.25 seconds
                backGroundColor.a = Mathf.Lerp(0f, 1f, (Time.fixedTime - lastShowBackGroundTime) / showBackGroundTimeDeltaTime);
                backGround.SetColorAlpha(backGroundColor.a);
				//0% ---> 100% in  0.1 seconds
                float f = Mathf.Lerp(0f, 1f, (Time.fixedTime - lastShowBackGroundTime - showBackGroundTimeDeltaTime) / 0.1f);
                this.tutorialTitle.SetColorAlpha(f);
                this.tutorialTitleBG.SetColorAlpha(f);
                this.GotitBG.SetColorAlpha(f);
                tutorialTitleBG.transform.localScale = new Vector3(f, f, 1f);
            }
            else
            {
                ChangeState(TutorialState.WAITING_ACT);
            }
        }
        //existed
        else if (mState == TutorialState.DONE)
        {
            // Fades from 1 to 0 over hideBackGroundTimeDeltaTime. The extra 0.05 s lets the last
            // step reach zero before RESET restores the layout.
            if (Time.fixedTime - lastHideBackGroundTime <= hideBackGroundTimeDeltaTime + 0.05f)
            {
                backGroundColor.a = Mathf.Lerp(1f, 0f, (Time.fixedTime - lastHideBackGroundTime) / hideBackGroundTimeDeltaTime);
                this.tutorialTitle.SetColorAlpha(backGroundColor.a);
                this.tutorialTitleBG.SetColorAlpha(backGroundColor.a);
                backGround.SetColorAlpha(backGroundColor.a);
            }
            else
            {
                ChangeState(TutorialState.RESET);
            }
        }
    }

    /// <summary>
    /// A missing key reads as 0, meaning not yet shown; EnterDone writes 1.
    /// </summary>
    bool isNeedTutorial(TutorialType type)
    {
        return PlayerPrefs.GetInt(type.ToString(), 0) == 0;
    }

    /// <summary>
    /// Called for each level. It resets to no tutorial, re-shows the buttons a tutorial may have
    /// hidden, then picks at most one tutorial. The daily bee takes priority on daily puzzles.
    /// Otherwise the highest of seven saved MaxLevel values decides: 0 gives the first-word
    /// tutorials, 2 gives hint and shuffle, and any level with a reward line gives the bonus word.
    /// </summary>
    public void EnterGame(GameLevel gameLevel)
    {
        playUI = UIManager.Instance.DicUI[UIManager.Instance.PlayUIName] as PlayUI;

        this.gameLevel = gameLevel;
        // An ad closed on leaving or passing the last level starts the remove-ads tip there; the
        // new level drops it, so its shop button goes back to the play screen instead of staying on
        // the hidden background.
        if (mType == TutorialType.REMOVE_AD)
        {
            shopBtn.transform.parent = playUI.transform;
        }
        //init value
        tutorialTitle = tutorialTitleNoBtn;
        tutorialTitleBG = tutorialTitleBGNoBtn;
        mType = TutorialType.NONE;
        mState = TutorialState.INIT;
        settingBtn.SetActive(true);
        hintBtn.SetActive(true);
        resetBtn.SetActive(true);
        GotitBG = GotitBtn.GetComponent<Image>();
        currentLine = null;
        // The Count check matters because GetMinLenBeeLine reads lines[0].
        if (gameLevel.bDailyPuzzle && isNeedTutorial(TutorialType.DAILY_BEE) && playUI.lines.Count > 0)
        {
            mType = TutorialType.DAILY_BEE;
            stateStarted = true;
            ChangeState(TutorialState.SHOWING);
        }
        else
        {
			//return the MaxLevel which doing now
            int maxLevelDoing = Mathf.Max(new int[]{
                PlayerPrefs.GetInt("MaxLevel11", 0),
                PlayerPrefs.GetInt("MaxLevel22", 0),
                PlayerPrefs.GetInt("MaxLevel33", 0),
                PlayerPrefs.GetInt("MaxLevel44", 0),
                PlayerPrefs.GetInt("MaxLevel55", 0),
                PlayerPrefs.GetInt("MaxLevel66", 0),
                PlayerPrefs.GetInt("MaxLevel77", 0)
            });
            // Find returns null when no line is a reward hit, which skips the bonus-word branch.
            LineWord rewardLine = playUI.lines.Find(x => x.IsRewardHit);
            //if the MaxLevel is zero
            if (maxLevelDoing == 0 && isNeedTutorial(TutorialType.WORD_1))
            {
                // The first two lines are the two taught words. If the first is already revealed,
                // for example on re-entering the level, the tutorial goes straight to WORD_2.
                if (!playUI.lines[0].isShown)
                {
                    mType = TutorialType.WORD_1;
                }
                else if (!playUI.lines[1].isShown)
                {
                    mType = TutorialType.WORD_2;
                }
                else
                {
                    // Both first words are already revealed, so no tutorial runs and the early
                    // return skips the background hiding below.
                    return;
                }
                // Hides the other buttons so drawing the word is the only action available.
                settingBtn.SetActive(false);
                hintBtn.SetActive(false);
                resetBtn.SetActive(false);
                stateStarted = true;
                ChangeState(TutorialState.SHOWING);
            }
            else if (maxLevelDoing == 2 && isNeedTutorial(TutorialType.HINT_RESET))
            {
                settingBtn.SetActive(false);
                stateStarted = true;
                mType = TutorialType.HINT_RESET;
                // HINT_RESET grants two tutorial hints; EnterReset takes them back.
                tutorialHint = 2;
                ChangeState(TutorialState.SHOWING);
            }
			//if reward hit -------> bonus word
            else if (rewardLine != null && isNeedTutorial(TutorialType.BONOUS_WORD))
            {
                stateStarted = true;
                currentLine = rewardLine;
                mType = TutorialType.BONOUS_WORD;
                ChangeState(TutorialState.SHOWING);
            }
            else
            {
                // Level 1 keeps the settings button hidden even though no tutorial runs.
                if (maxLevelDoing == 1)
                {
                    settingBtn.SetActive(false);
                }
                //hide background
                backGround.gameObject.SetActive(false);
                // From level 6 on, once all five tracked tutorials are saved as done, the manager
                // removes itself so later levels pay nothing for it.
                if (maxLevelDoing >= 6 && NoNeedTutorial())
                {
                    Debug.LogError("tutorial destroy");
                    TutorialManager.Instance = null;
                    GameObject.Destroy(this.gameObject);
                }
            }
        }
    }
    #region state machine
    /// <summary>
    /// Applies only these transitions: SHOWING from NONE or RESET, WAITING_ACT from SHOWING, DONE
    /// from WAITING_ACT or SHOWING, and RESET from DONE. Every other request is ignored, so a
    /// repeated message cannot run an Enter method twice. The Enter method runs before mState is
    /// updated, so inside it mState still holds the previous state. playUI is fetched here too,
    /// because a message can arrive before EnterGame.
    /// </summary>
    void ChangeState(TutorialState state)
    {
        if (this.playUI == null)
        {
            this.playUI = UIManager.Instance.DicUI[UIManager.Instance.PlayUIName] as PlayUI;
        }
        if (!stateStarted || mType == TutorialType.NONE)
        {
            return;
        }
        //if the state is show 
        if (state == TutorialState.SHOWING)
        {
            //and no state or the last state is reset
            if (mState == TutorialState.NONE || mState == TutorialState.RESET)
            {
                EnterShowing();
                mState = state;
            }
        }
        else if (state == TutorialState.WAITING_ACT)
        {
            //and last state is show
            if (mState == TutorialState.SHOWING)
            {
                EnterWaiting();
                mState = state;
            }
        }
        //if the state is done
        else if (state == TutorialState.DONE)
        {
			//and the last state is waiting or showing
            if (mState == TutorialState.WAITING_ACT || mState == TutorialState.SHOWING)
            {
                EnterDone();
                mState = state;
            }
        }
        else if (state == TutorialState.RESET)
        {
			//and the last state is done
            if (mState == TutorialState.DONE)
            {
                EnterReset();
                mState = state;
            }
        }
    }

    /// <summary>
    /// Prepares the prompt and lifts the taught elements for the current type. The fade starts 0.5
    /// s later by default, 1 s later for EXTRA_WORD, and at once for WORD_2, which follows directly
    /// after WORD_1.
    /// </summary>
    void EnterShowing()
    {
        tutorialTitle = tutorialTitleNoBtn;
        tutorialTitleBG = tutorialTitleBGNoBtn;
        lastShowBackGroundTime = Time.fixedTime + 0.5f;
        switch (mType)
        {
            case TutorialType.WORD_1:
			//disable line
                EnableAllLines(false);
			//enable line with Index
                EnableLineAtIndex(0);
			//show the pan which contain all letters
                MoveWordRegion(true);
                break;
            case TutorialType.WORD_2:
			//disable line
                EnableAllLines(false);
			//enable line with Index
                EnableLineAtIndex(1);
                MoveWordRegion(true);
                lastShowBackGroundTime = Time.fixedTime;
                break;
            case TutorialType.HINT_RESET:
                tutorialTitle = tutorialTitleWithBtn;
                tutorialTitleBG = tutorialTitleBGWithBtn;
                // Moving the buttons under the background keeps them visible and clickable above
                // the dim layer.
                resetBtn.transform.parent = backGround.transform;
                hintBtn.transform.parent = backGround.transform;
                // Letters are disabled so the buttons are the only way to continue.
                Pan.instance.EnableLetters(false);
                tutorialTitle.text = LocalizedLanguage.Instance.GetLocalStr("its_useful_to_shuffle", string.Empty);
                AddButtonToBackGround();
                break;
            case TutorialType.DAILY_BEE:
			//disable all lines
                EnableAllLines(false);
                // The daily bee tutorial teaches the shortest line that carries a bee.
                currentLine = playUI.lines[GetMinLenBeeLine()];
                EnableCurrentLine();
                // The answer is wrapped in a rich-text color tag and inserted at {0} of the
                // localized format.
                string coloredAnswer = string.Format("<color=#ce3702>{0}</color>", currentLine.answer);
                tutorialTitle.text = string.Format(LocalizedLanguage.Instance.GetLocalStr("spell_the_word_to_cath_bee", string.Empty), coloredAnswer);
                adjustHintTextPosition();
                MoveWordRegion(true);
                break;
            case TutorialType.DAILY_STEP_LEFT:
                tutorialTitle = tutorialTitleWithBtn;
                tutorialTitleBG = tutorialTitleBGWithBtn;
                tutorialTitle.text = LocalizedLanguage.Instance.GetLocalStr("Daily_Left_hint", string.Empty);
                // The parent is saved before the move so EnterReset can put the object back.
                originalTF[DailyNumObj.GetHashCode()] = DailyNumObj.transform.parent;
                DailyNumObj.transform.parent = backGround.transform;
                adjustHintTextPosition();
                Pan.instance.EnableLetters(false);
                AddButtonToBackGround();
                break;
            case TutorialType.EXTRA_WORD:
                tutorialTitle = tutorialTitleWithBtn;
                tutorialTitleBG = tutorialTitleBGWithBtn;
                lastShowBackGroundTime = Time.fixedTime + 1f;
                tutorialTitle.text = LocalizedLanguage.Instance.GetLocalStr("BoundWords_Des", string.Empty);
                extraWordBtn.transform.parent = backGround.transform;
                adjustHintTextPosition();
                Pan.instance.EnableLetters(false);
                AddButtonToBackGround();
                break;
            case TutorialType.BONOUS_WORD:
                tutorialTitle = tutorialTitleWithBtn;
                tutorialTitleBG = tutorialTitleBGWithBtn;
                tutorialTitle.text = LocalizedLanguage.Instance.GetLocalStr("ExtraWords_Des", string.Empty);
                adjustHintTextPosition();
                // Passing false lifts only the reward line's cells, not the pan; the pan's letters
                // are disabled instead.
                MoveWordRegion(true, false);
                Pan.instance.EnableLetters(false);
                AddButtonToBackGround();
                break;
            // No dismiss button is added to the background for this type.
            case TutorialType.REMOVE_AD:
                tutorialTitle = tutorialTitleWithBtn;
                tutorialTitleBG = tutorialTitleBGWithBtn;
                tutorialTitle.text = LocalizedLanguage.Instance.GetLocalStr("RemoveAD_Des", string.Empty);
                shopBtn.transform.parent = backGround.transform;
                adjustHintTextPosition();
                Pan.instance.EnableLetters(false);
                break;
            default:
                break;
        }
        // Everything starts at alpha 0, and FixedUpdate fades it in.
        showBackGround();
        // The pan is kept fully opaque regardless of the fade.
        Pan.instance.pan.SetColorAlpha(1f);
    }

    /// <summary>
    /// Word tutorials loop the pointer along the "pointer" path built by GetPointerMovePath, taking
    /// 2 s per loop in local coordinates. HINT_RESET shows its two arrows instead.
    /// </summary>
    void EnterWaiting()
    {
        if (isWordTutorial())
        {
            pointer.gameObject.SetActive(true);
			//animate the pointer 
            iTween.MoveTo(pointer.gameObject, iTween.Hash("name", "pointerItween", "path", iTweenPath.GetPath("pointer"), "time", 2, "loopType", "loop", "isLocal", true));
        }
        else if (mType == TutorialType.HINT_RESET)
        {
            arrowPointHint.gameObject.SetActive(true);
            arrowPointShuffle.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Saves the type as done before the fade-out, so it is recorded even if the level ends
    /// mid-fade. It re-enables the pan letters and stops the named pointer tween.
    /// </summary>
    void EnterDone()
    {
        PlayerPrefs.SetInt (mType.ToString (), 1);
		//fade out the background
        hideBackGround();
        Pan.instance.EnableLetters(true);
        if (isWordTutorial())
        {
			//stop the pointer animation
            iTween.StopByName("pointerItween");
            pointer.gameObject.SetActive(false);
        }
        else if (mType == TutorialType.HINT_RESET)
        {
            arrowPointHint.gameObject.SetActive(false);
            arrowPointShuffle.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns each lifted element to its home for the type that just ended. After WORD_1, line
    /// checkability is left for WORD_2 to set, and WORD_2 is queued only while the second line is
    /// still hidden.
    /// </summary>
    void EnterReset()
    {
        if (mType == TutorialType.WORD_1)
        {
            MoveWordRegion(false);
            if (!playUI.lines[1].isShown)
            {
                StartCoroutine(DelayShowWord2());
            }
        }
        else if (isWordTutorial())
        {
            EnableAllLines(true);
            MoveWordRegion(false);
        }
        else if (mType == TutorialType.HINT_RESET)
        {
            resetBtn.transform.parent = playUI.transform;
            hintBtn.transform.parent = playUI.transform;
            // Places the two buttons just before the last children of the play UI rather than at
            // the end.
            resetBtn.transform.SetSiblingIndex(playUI.transform.childCount - 2);
            hintBtn.transform.SetSiblingIndex(playUI.transform.childCount - 3);
            // Returns the two hints that HINT_RESET granted.
            tutorialHint -= 2;
        }
        else if (mType == TutorialType.DAILY_STEP_LEFT)
        {
            DailyNumObj.transform.parent = originalTF[DailyNumObj.GetHashCode()];
        }
        else if (mType == TutorialType.BONOUS_WORD)
        {
            MoveWordRegion(false, false);
        }
        else if (mType == TutorialType.EXTRA_WORD)
        {
            extraWordBtn.gameObject.transform.parent = playUI.transform;
        }
        else if (mType == TutorialType.REMOVE_AD)
        {
            shopBtn.transform.parent = playUI.transform;
        }
        // Clearing stateStarted makes later messages no-ops until a new tutorial starts. Moving
        // the background's parent to the last sibling keeps the overlay drawn on top next time.
        stateStarted = false;
        backGround.gameObject.SetActive(false);
        this.backGround.transform.parent.transform.SetAsLastSibling();
    }

    /// <summary>
    /// StartCoroutine runs synchronously until this yield, so by the time it resumes ChangeState
    /// has already set mState to RESET, which is the state SHOWING requires.
    /// </summary>
    IEnumerator DelayShowWord2()
    {
        yield return new WaitForSeconds(delayShowNextWordSecond);
        stateStarted = true;
        mType = TutorialType.WORD_2;
        ChangeState(TutorialState.SHOWING);
    }
    #endregion

    /// <summary>
    /// Only indices 0 and 1 have a prompt format; any other index leaves the format empty, so the
    /// title becomes empty.
    /// </summary>
    void EnableLineAtIndex(int i)
    {
        string format = string.Empty;
        if (i == 0)
        {
            format = LocalizedLanguage.Instance.GetLocalStr("draw_first_word", string.Empty);
        }
        else if (i == 1)
        {
            format = LocalizedLanguage.Instance.GetLocalStr("good_job_draw_line", string.Empty);
        }
        currentLine = playUI.lines[i];
        string coloredAnswer = string.Format("<color=#ce3702>{0}</color>", currentLine.answer.ToUpper());
        tutorialTitle.text = string.Format(format, coloredAnswer);
        EnableCurrentLine();
    }

    /// <summary>
    /// Marks the pan letters that spell the current answer, enables only those and makes only this
    /// line checkable, alongside whatever EnableAllLines last set.
    /// </summary>
    void EnableCurrentLine()
    {
        bool[] visited = new bool[Pan.instance.letterTexts.Count];
        for (int i = 0; i < visited.Length; i++)
        {
            visited[i] = false;
        }
        GetPointerMovePath(currentLine, visited);	//the path of the pointer
        currentLine.isCheckable = true;
        Pan.instance.EnableLetters(visited);
    }

    void EnableAllLines(bool enable)
    {
        foreach (LineWord line in playUI.lines)
        {
            line.isCheckable = enable;
        }
    }

    void MoveWordRegion(bool isUp)
    {
        MoveWordRegion(isUp, true);
    }

    /// <summary>
    /// Up moves the current line's cells, and the pan when needPan is set, under the background;
    /// down restores them to their line and to the play UI at panIndex. currentLine must be set
    /// before either direction.
    /// </summary>
    void MoveWordRegion(bool isUp, bool needPan)
    {
        if (isUp)
        {
            if (needPan)
            {
                panIndex = 4;
                Pan.instance.transform.parent = backGround.transform;
            }
            foreach (Cell cell in currentLine.cells)
            {
                cell.transform.parent = backGround.transform;
            }
        }
        else
        {
            if (needPan)
            {
                Pan.instance.transform.parent = playUI.transform;
                Pan.instance.transform.SetSiblingIndex(panIndex);
            }
            foreach (Cell cell in currentLine.cells)
            {
                cell.transform.parent = currentLine.transform;
            }
        }
    }

    /// <summary>
    /// These three types use the animated pointer and have their lines reset on exit.
    /// </summary>
    bool isWordTutorial()
    {
        if ((mType == TutorialType.WORD_1 || mType == TutorialType.WORD_2 || mType == TutorialType.DAILY_BEE))
            return true;
        return false;
    }

    /// <summary>
    /// Title background scale starts at zero; FixedUpdate grows it with the same factor as its
    /// alpha.
    /// </summary>
    public void showBackGround()
    {
        backGroundColor.a = 0f;
        backGround.gameObject.SetActive(true);
        tutorialTitle.gameObject.SetActive(true);
        tutorialTitleBG.gameObject.SetActive(true);
        panTutorial.gameObject.SetActive(true);

        backGround.SetColorAlpha(backGroundColor.a);
        tutorialTitle.SetColorAlpha(backGroundColor.a);
        tutorialTitleBG.SetColorAlpha(backGroundColor.a);
        tutorialTitleBG.transform.localScale = Vector3.zero;
        panTutorial.SetColorAlpha(backGroundColor.a);
    }

    /// <summary>
    /// Example: a 4-letter answer gives 4 * 0.15 + 0.1 = 0.7 s; bonus words and tutorials without a
    /// line use 0.5 s. The title and its background vanish immediately, and only the dim layer
    /// fades.
    /// </summary>
    public void hideBackGround()
    {
		// the hide time is 0.15 * len + 0.1
        if (currentLine != null && mType != TutorialType.BONOUS_WORD)
        {
            hideBackGroundTimeDeltaTime = (currentLine.answer.Length * 0.15f) + 0.1f;
        }
        else
        {
            hideBackGroundTimeDeltaTime = 0.5f;
        }
        tutorialTitle.text = string.Empty;
        tutorialTitleBG.gameObject.SetActive(false);
        lastHideBackGroundTime = Time.fixedTime;
    }

    /// <summary>
    /// Checks only these five types; DAILY_STEP_LEFT and REMOVE_AD are not part of the check.
    /// </summary>
    bool NoNeedTutorial()
    {
        return !isNeedTutorial(TutorialType.WORD_1) && !isNeedTutorial(TutorialType.HINT_RESET) && !isNeedTutorial(TutorialType.DAILY_BEE) && !isNeedTutorial(TutorialType.EXTRA_WORD) && !isNeedTutorial(TutorialType.BONOUS_WORD);
    }

    /// <summary>
    /// Does nothing when no instance exists. Unity's bool conversion also treats a destroyed
    /// instance as false.
    /// </summary>
    public static void DealMessage(TutorialMessageType type)
    {
        if (TutorialManager.Instance)
            Instance.DealMessage_(type);
    }

    public void DealMessage_(TutorialMessageType type)
    {
        switch (type)
        {
            case TutorialMessageType.FINISH_A_WORD:
			//if the type is daily bee and the state is reset
                if (mType == TutorialType.DAILY_BEE && mState == TutorialState.RESET)
                {
                    if (GameLevelController.Instance.dailyStepsLeft == 2)
                    {
                        stateStarted = true;
                        mType = TutorialType.DAILY_STEP_LEFT;
                        ChangeState(TutorialState.SHOWING);
                    }
                }
                else
                {
                    ChangeState(TutorialState.DONE);
                }
                break;
            case TutorialMessageType.USE_TUTORIAL_HINT:
                ChangeState(TutorialState.DONE);
                break;
            case TutorialMessageType.CLICK_SHUFFLE_BUTTON:
                ChangeState(TutorialState.DONE);
                break;
            case TutorialMessageType.OPERATER:
                // Records when the player last acted, using real time so it is unaffected by time
                // scale.
                lastOperaterTime = Time.realtimeSinceStartup;
                break;
            case TutorialMessageType.CATCH_BEE:
                ChangeState(TutorialState.DONE);
                break;
            case TutorialMessageType.ADD_EXTRA_WORD:
                // Starts the extra-word tutorial only when that type is already set and nothing
                // has shown yet.
                if (mType == TutorialType.EXTRA_WORD && mState == TutorialState.NONE)
                {
                    ChangeState(TutorialState.SHOWING);
                }
                break;
            case TutorialMessageType.ADD_CLOSE:
                // Starts the remove-ads tip only when no other tutorial type is active and the tip
                // has never been completed.
                if (isNeedTutorial(TutorialType.REMOVE_AD) && mType == TutorialType.NONE)
                {
                    mType = TutorialType.REMOVE_AD;
                    mState = TutorialState.INIT;
                    stateStarted = true;
                    ChangeState(TutorialState.SHOWING);
                }
                break;
        }
    }

    /// <summary>
    /// Invoked by the background Button. Removing that Button stops later taps on the background
    /// from dismissing anything.
    /// </summary>
    public void OnPressGotitButton()	
    {
        ChangeState(TutorialState.DONE);
        this.RemoveButtonFromBackGround();
    }

    int GetMinLenBeeLine()
    {
        int result = 0;
        int minLength = playUI.lines[0].answer.Length;
        for (int i = 1; i < playUI.lines.Count; i++)
        {
            if (playUI.lines[i].hasBee() && playUI.lines[i].answer.Length < minLength)
            {
                result = i;
                minLength = playUI.lines[i].answer.Length;
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the index of the line whose answer equals the level's first extra word, or 0 if no
    /// line matches.
    /// </summary>
    int GetFirstExtraLine()
    {
        int index = 0;
        LineWord line = playUI.lines.Find(x => x.answer == this.gameLevel.extraWordsList[0]);
        if (line != null)
        {
            index = playUI.lines.IndexOf(line);
        }
        return index;
    }

    /// <summary>
    /// Reuses the shared "pointer" path, clearing its nodes. For each answer letter it takes the
    /// first unvisited pan letter whose first character matches, so repeated letters map to
    /// different tiles: for "TOT" on pan letters T, O, T the nodes are tiles 0, 1, 2. A letter with
    /// no match is skipped. The pointer starts on the first node.
    /// </summary>
    void GetPointerMovePath(LineWord line, bool[] letterVisited)
    {
        iTweenPath path = null;
        if (!iTweenPath.paths.ContainsKey("pointer"))
        {
            path = new iTweenPath();
            iTweenPath.paths.Add("pointer", path);
        }
        else
        {
            path = iTweenPath.paths["pointer"];
        }
        path.nodes.Clear();
        for (int i = 0; i < line.answer.Length; i++)
        {
            for (int j = 0; j < Pan.instance.letterTexts.Count; j++)
            {
                if (!letterVisited[j] && Pan.instance.letterTexts[j].letter[0] == line.answer[i])
                {
                    letterVisited[j] = true;
                    if (path.nodes.Count == 0)
                    {
                        path.pathVisible = false;
                        pointer.transform.localPosition = Pan.instance.letterTexts[j].transform.localPosition;
                    }
                    path.nodes.Add(Pan.instance.letterTexts[j].transform.localPosition);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Places the prompt above or below the taught line, using cell positions scaled by the line's
    /// x scale. Example for DAILY_BEE: with cells running from y -200 down to -300, the last cell
    /// is below -290, so y = 165 + 100 = 265; otherwise y is -20. If reading the cells throws, the
    /// error is logged and both positions stay zero, which selects the default height.
    /// </summary>
    void adjustHintTextPosition()
    {
        Vector3 lastCellPos = Vector3.zero;
        Vector3 firstCellPos = Vector3.zero;
        if (currentLine != null)
        {
            try
            {
                if (currentLine.direction != LineWord.LineDir.None && currentLine.cells != null && currentLine.cells.Count > 0)
                {
                    Cell cell = currentLine.cells[currentLine.cells.Count - 1];
                    //position for the last cell in the line
                    lastCellPos = currentLine.transform.localPosition + cell.transform.localPosition;
                    //position for the first cell in the line
                    firstCellPos = currentLine.transform.localPosition + currentLine.cells[0].transform.localPosition;
                }
                else
                {
                    firstCellPos = (lastCellPos = currentLine.transform.localPosition);
                }
                lastCellPos *= currentLine.transform.localScale.x;
                firstCellPos *= currentLine.transform.localScale.x;
            }
            catch (Exception ex)
            {
                
                Debug.LogError("Tutorial error current line " + ex.Message);
            }
        }
        // x is centered unless a button-anchored type overrides the whole position below.
        Vector3 localPosition = tutorialTitleBG.transform.localPosition;
        localPosition.x = 0f;
        if (mType == TutorialType.DAILY_BEE)
        {
            localPosition.y = (lastCellPos.y < -290f) ? (165f + (firstCellPos.y - lastCellPos.y)) : -20f;
        }
        else if (mType == TutorialType.BONOUS_WORD)
        {
            localPosition.y = (lastCellPos.y < -230f) ? (185f + (firstCellPos.y - lastCellPos.y)) : 50f;
        }
        else if (mType == TutorialType.DAILY_STEP_LEFT)
        {
            localPosition = new Vector3(DailyNumObj.transform.localPosition.x - 250f, 140f, 0f);
        }
        else if (mType == TutorialType.EXTRA_WORD)
        {
            localPosition = new Vector3(extraWordBtn.transform.localPosition.x + 200f, 440f, 0f);
        }
        else if (mType == TutorialType.REMOVE_AD)
        {
            localPosition = new Vector3(shopBtn.transform.localPosition.x - 250f, 440f, 0f);
        }
        tutorialTitleBG.transform.localPosition = localPosition;
    }

    /// <summary>
    /// Adds a Button to the dim layer so a tap anywhere on it dismisses the tutorial through
    /// OnPressGotitButton.
    /// </summary>
    void AddButtonToBackGround()
    {
        Button button = this.backGround.gameObject.AddComponent<Button>();
        button.onClick.AddListener(delegate()
        {
            this.OnPressGotitButton();
        });
    }

    void RemoveButtonFromBackGround()
    {
        Button button = this.backGround.gameObject.GetComponent<Button>();
        if (button != null)
        {
            Destroy(button);
        }
    }
}
