using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out the level being played (CurrLevel of the language, or today's daily when mIsDaily).
/// </summary>
public class GameLevelController
{
    private static GameLevelController instance = null;

    public static bool IsLastShowAds = false;

    public bool mIsDaily = false;
    public GameLevel curGameLevel;
    public int dailyStepsLeft;
    public string nextWord;

    public static GameLevelController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameLevelController();
            }
            return instance;
        }
    }

    /// <summary>
    /// The number of levels passed in the current language.
    /// </summary>
    public static int getMaxLevel()
    {
        return PlayerPrefs.GetInt("MaxLevel" + JsonManager.Instance.GetLanguageIndex(), 0);
    }

    /// <summary>
    /// The level being played in the current language, 0-based; a daily has no number of its own.
    /// </summary>
    public static int getCurLevel(bool isDaily)
    {
        return PlayerPrefs.GetInt("CurrLevel" + JsonManager.Instance.GetLanguageIndex(), 0);
    }

    public static void saveCurLevel(bool isDaily, int level)
    {
        PlayerPrefs.SetInt("CurrLevel" + JsonManager.Instance.GetLanguageIndex(), level);
    }

    public void InitLevel()
    {
        PlayUI playUI = UIManager.Instance.DicUI[UIManager.Instance.PlayUIName] as PlayUI;
        // A level start requests the result ad and the reward video of the free hints.
        AdsManager.Instance.LoadAds(UIManager.Instance.gameObject, AdsType.GAME_RESULT);
        AdsManager.Instance.LoadAds(UIManager.Instance.gameObject, AdsType.FREE_HINT_ICON);
        AdsManager.Instance.LoadAds(UIManager.Instance.gameObject, AdsType.CLOSE_SHOP_FREE_HINT);
        ClearLevel(playUI);
        curGameLevel = DictionaryManager.Instance.LoadCurLevel(mIsDaily);
        // Past the last level of the list there is none to lay out: the main menu opens instead.
        if (curGameLevel == null)
        {
            playUI.Hide();
            UIManager.Instance.StartCoroutine(ShowMainUI());
            return;
        }
        playUI.mIsDaily = mIsDaily;
        GameLevel level = curGameLevel;
        float step = Cell.cellSize + Cell.cellDelta;
        // The grid keeps its cell size unless it is too big for the board.
        float scale = Mathf.Min(1f, Mathf.Min(playUI.LinesTF.rect.width / (level.w * step), playUI.LinesTF.rect.height / (level.h * step)));
        // Cells by Cell.getCacheIndex, so that two crossing words share one cell.
        Dictionary<int, Cell> cellDic = new Dictionary<int, Cell>();
        foreach (WordStruct ws in level.wordsList)
        {
            LineWord line = LineWordPoolManager.Instance.getItem();
            line.transform.SetParent(playUI.LinesTF, false);
            line.transform.localPosition = Vector3.zero;
            line.transform.localScale = Vector3.one * scale;
            line.answer = ws.word;
            line.numLetters = ws.word.Length;
            // d 0 and 2 run across, 1 and 3 run down; 2 and 3 mark the reward word.
            line.direction = ws.d % 2 == 0 ? LineWord.LineDir.Horizontal : LineWord.LineDir.Vertical;
            line.IsRewardHit = ws.d >= 2;
            line.isShown = false;
            line.isCheckable = true;
            for (int i = 0; i < ws.word.Length; i++)
            {
                int col = line.direction == LineWord.LineDir.Horizontal ? ws.x + i : ws.x;
                int row = line.direction == LineWord.LineDir.Vertical ? ws.y + i : ws.y;
                Cell cell;
                if (!cellDic.TryGetValue(col * 100 + row, out cell))
                {
                    cell = CellPoolManager.Instance.getItem();
                    cell.gameObject.SetActive(true);
                    cell.transform.SetParent(line.transform, false);
                    cell.transform.localScale = Vector3.one;
                    cell.transform.localPosition = new Vector3((col - (level.w - 1) / 2f) * step, ((level.h - 1) / 2f - row) * step, 0);
                    cell.setCoordinate(col, row);
                    cell.letter = ws.word[i].ToString();
                    cell.SetText(string.Empty);
                    cell.isShown = false;
                    cell.IsReward = false;
                    cellDic.Add(cell.getCacheIndex(), cell);
                }
                // A reward cell carries its coin until the reward word is found.
                cell.IsReward |= line.IsRewardHit;
                cell.HItImage.gameObject.SetActive(cell.IsReward);
                cell.lines.Add(line);
                line.cells.Add(cell);
            }
            playUI.lines.Add(line);
        }
        if (mIsDaily)
        {
            dailyStepsLeft = DailyController.getInitStepsLeft(level);
            // Bees caught earlier today stay caught; with no steps left the others are gone too.
            foreach (WordPosition bee in level.dailyPosList)
            {
                Cell cell;
                if (dailyStepsLeft > 0 && !DailyController.isBeeCatched(bee.x, bee.y) && cellDic.TryGetValue(bee.x * 100 + bee.y, out cell))
                {
                    cell.dailyTouchState = Cell.TouchState_NotYet;
                    cell.showDailyIcon();
                }
            }
        }
        playUI.BeeManagerScript.SetBeeShowNum(level);
        Pan.instance.SetLetters(level.word);
        ExtraWord.instance.extraWords.Clear();
        UIManager.Instance.Wrong_Num = 0;
        playUI.UpdateExtraProgress();
        LineWord rewardLine = playUI.lines.Find(x => x.IsRewardHit);
        Blog.Instance.begintime = Blog.Instance.last_start_time = Time.time;
        Blog.Instance.word_count = playUI.lines.Count;
        Blog.Instance.has_bonus_word = rewardLine != null ? 1 : 0;
        Blog.Instance.bonus_word_len = rewardLine != null ? rewardLine.answer.Length : 0;
        Blog.Instance.is_daily_puzzle = mIsDaily ? 1 : 0;
        Blog.Instance.daily_puzzle_id = mIsDaily ? level.dailyDateStr : string.Empty;
        UpdateNextWord(playUI);
        if (TutorialManager.Instance != null)
        {
            TutorialManager.Instance.EnterGame(curGameLevel);
        }
    }

    /// <summary>
    /// Opens the main menu on the next frame, once the menu's own fade-out (after Play) is over.
    /// </summary>
    IEnumerator ShowMainUI()
    {
        yield return null;
        BaseUI mainUI = UIManager.Instance.DicUI[UIManager.Instance.MainUIName];
        while (mainUI.gameObject.activeSelf)
        {
            yield return null;
        }
        UIManager.Instance.Show(UIManager.Instance.MainUIName);
    }

    /// <summary>
    /// Gives the lines, cells and pan letters of the level shown back to their pools.
    /// </summary>
    void ClearLevel(PlayUI playUI)
    {
        foreach (LineWord line in playUI.lines)
        {
            foreach (Cell cell in line.cells)
            {
                CellPoolManager.Instance.DestroyItem(cell);
            }
            LineWordPoolManager.Instance.DestroyItem(line);
        }
        playUI.lines.Clear();
        foreach (LetterText letterText in Pan.instance.letterTexts)
        {
            LetterTextPoolManager.Instance.DestroyItem(letterText.gameObject);
        }
        Pan.instance.letterTexts.Clear();
    }

    public void StartNextLevel()
    {
        PromotionsManager.Instance.OnGameLevelPass();
        InitLevel();
    }

    /// <summary>
    /// Checks a word drawn on the pan: an answer, one found before, a bonus word or a wrong word.
    /// </summary>
    public void CheckWord(string word)
    {
        PlayUI playUI = UIManager.Instance.DicUI[UIManager.Instance.PlayUIName] as PlayUI;
        LineWord line = playUI.lines.Find(x => x.answer == word);
        if (line != null)
        {
            // A tutorial leaves only its own word checkable.
            if (!line.isCheckable)
            {
                return;
            }
            if (line.isShown)
            {
                foreach (Cell cell in line.cells)
                {
                    cell.SetRepeatShow();
                    cell.RepeatAnimate();
                }
                UseDailyStep(playUI);
                return;
            }
            line.isShown = true;
            foreach (Cell cell in line.cells)
            {
                cell.isShown = true;
                cell.Animate();
                changeCellTouchState(cell);
                if (line.IsRewardHit && cell.IsReward)
                {
                    cell.IsReward = false;
                    cell.CoinsMove();
                }
            }
            if (word.Length > 3)
            {
                playUI.StartCoroutine(playUI.ComplimentScript.ShowRandom());
            }
            UseDailyStep(playUI);
            TutorialManager.DealMessage(TutorialMessageType.FINISH_A_WORD);
            CheckLines(playUI);
        }
        else if (curGameLevel.extraWordsList.Contains(word) && !ExtraWord.instance.extraWords.Contains(word))
        {
            ExtraWord.instance.extraWords.Add(word);
            string lang = JsonManager.Instance.GetLanguageIndex().ToString();
            PlayerPrefs.SetInt("ExtraWordPorgress" + lang, PlayerPrefs.GetInt("ExtraWordPorgress" + lang) + 1);
            playUI.UpdateExtraProgress();
            Blog.Instance.extraword++;
            UseDailyStep(playUI);
            TutorialManager.DealMessage(TutorialMessageType.ADD_EXTRA_WORD);
        }
        else
        {
            UIManager.Instance.Wrong_Num++;
            UseDailyStep(playUI);
        }
    }

    /// <summary>
    /// Reveals the first hidden cell of the first word not found: free while the tutorial grants
    /// hints, else for coins; without enough coins the shop opens.
    /// </summary>
    public void ShowHint()
    {
        PlayUI playUI = UIManager.Instance.DicUI[UIManager.Instance.PlayUIName] as PlayUI;
        LineWord line = playUI.lines.Find(x => !x.isShown);
        if (line == null)
        {
            return;
        }
        if (TutorialManager.Instance != null && TutorialManager.Instance.tutorialHint > 0)
        {
            // The tutorial takes its hints back when it ends.
            TutorialManager.DealMessage(TutorialMessageType.USE_TUTORIAL_HINT);
        }
        else if (CurrencyController.getCoins() >= CurrencyController.getCoinsPerHint())
        {
            CurrencyController.setCoins(CurrencyController.getCoins() - CurrencyController.getCoinsPerHint());
            Blog.Instance.hint++;
        }
        else
        {
            Blog.Instance.notEnoughHint++;
            UIManager.Instance.Show(UIManager.Instance.ShopUIName);
            return;
        }
        line.cells.Find(x => !x.isShown).ShowHint();
        CheckLines(playUI);
    }

    /// <summary>
    /// A word whose cells are all revealed counts as found; the level is passed when every word is.
    /// </summary>
    void CheckLines(PlayUI playUI)
    {
        foreach (LineWord line in playUI.lines)
        {
            if (!line.isShown && line.cells.TrueForAll(x => x.isShown))
            {
                line.isShown = true;
            }
        }
        UpdateNextWord(playUI);
        if (playUI.lines.TrueForAll(x => x.isShown))
        {
            LevelPass(playUI);
        }
    }

    void UpdateNextWord(PlayUI playUI)
    {
        LineWord line = playUI.lines.Find(x => !x.isShown);
        nextWord = line != null ? line.answer : string.Empty;
        PlayerPrefs.SetString("nextword", nextWord);
    }

    void LevelPass(PlayUI playUI)
    {
        LineDrawer.instance.IsDrag = false;
        int level = getCurLevel(false);
        PlayUI.IsNextBigLevel = curGameLevel.HaveMarkWord == 2;
        // Reported before the level prefs move on, so the report carries the level just played.
        Blog.Instance.endtime = Time.time;
        Blog.Instance.leveltype = 1;
        Blog.Instance.upload(mIsDaily);
        if (!mIsDaily)
        {
            PlayerPrefs.SetInt("MaxLevel" + JsonManager.Instance.GetLanguageIndex(), Mathf.Max(getMaxLevel(), level + 1));
            saveCurLevel(false, level + 1);
        }
        else
        {
            DailyController.setTodayFinished();
        }
        ScoreController.addScore(playUI.lines.Count);
        PlayerPrefs.Save();
        playUI.StartCoroutine(playUI.ShowLevelPass());
    }

    /// <summary>
    /// A revealed cell catches its bee while the daily puzzle has steps left.
    /// </summary>
    public void changeCellTouchState(Cell cell)
    {
        if (!mIsDaily || cell.dailyTouchState != Cell.TouchState_NotYet || dailyStepsLeft <= 0)
        {
            return;
        }
        cell.dailyTouchState = Cell.TouchState_Already;
        DailyController.setBeeCatched(cell.getColIndex(), cell.getRowIndex());
        Blog.Instance.catch_bee_num = DailyController.getBeeCatched();
        PlayUI playUI = UIManager.Instance.DicUI[UIManager.Instance.PlayUIName] as PlayUI;
        playUI.BeeManagerScript.ShowBeeFlyAni(cell);
        TutorialManager.DealMessage(TutorialMessageType.CATCH_BEE);
    }

    /// <summary>
    /// Each word tried in the daily puzzle uses a step; with none left the uncaught bees fly away.
    /// </summary>
    void UseDailyStep(PlayUI playUI)
    {
        if (!mIsDaily || dailyStepsLeft <= 0)
        {
            return;
        }
        dailyStepsLeft--;
        DailyController.setStepsLeft(dailyStepsLeft);
        playUI.BeeManagerScript.DailyNumText.text = dailyStepsLeft.ToString();
        if (dailyStepsLeft > 0)
        {
            return;
        }
        foreach (LineWord line in playUI.lines)
        {
            foreach (Cell cell in line.cells)
            {
                if (cell.dailyTouchState == Cell.TouchState_NotYet)
                {
                    cell.dailyTouchState = Cell.TouchState_Already;
                    playUI.BeeManagerScript.ClearBeeFlyAni(cell);
                }
            }
        }
    }
}
