/*
 * Shows the stage picker as a horizontal strip that fades in and out. Show finds the player's
 * current stage, sizes the grid to one itemWidth per stage and places the cards: either at the
 * current stage, or where GetLevel last saved them. As the grid scrolls, OnScrollValueChanged
 * counts card-width boundaries crossed and has updateListviewPos move the card at one end to the
 * other, re-initialising it for the new stage. upIndex and botomIndex track the stages of the
 * first and last card. The arrow buttons tween the grid by one card width, and a coroutine then
 * decides which arrows to show.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Horizontal stage scroller. It has at most three LevelItems cards and moves them from one end
/// to the other as the grid scrolls.
/// </summary>
public class LevelSelectUI : BaseUI
{
    public ScrollRect scrollRect;
    public ScrollRectCenter SRCenter;
    public RectTransform gridRect;
    public RectOffset padding;
    public Vector2 spacing;
    public GameObject prefab;
    public float itemWidth;
    public Button LastPage;
    public Button NextPage;

    private int instantiatCount;
    private int upIndex;
    private int botomIndex;
    private int oldMoveIndex;
    private int postionX;
    private int scrollRectWidth;
    private int BigLevel;

    public int MoveToPosx;
    public int itemCount = 30;
    private List<LevelItems> ListScript = new List<LevelItems> ();
    /// <summary>
    /// Starts at -1 so the first Show records the language; any later change throws away the cards
    /// and the saved layout.
    /// </summary>
    private int lastLangugeIndex = -1;
    public CanvasGroup Croup;
    private bool IsShow;
    private bool IsHide;
    private float showTimeDeltaTime;
    private float hideTimeDeltaTime = 1;
    private float MinPox;
    private float GridPosX;
    /// <summary>
    /// Stage indices and x positions saved by GetLevel; while they are non-empty, initScrollview
    /// restores this layout instead of jumping to the current stage.
    /// </summary>
    private List<int> level = new List<int> ();
    private List<float> PosX = new List<float> ();

    public override void Show ()
    {
        // Resets both fade timers so the fade-in starts at alpha 0 and a later Hide fades from 1.
        hideTimeDeltaTime = 1;
        showTimeDeltaTime = 0;
        ChangeLangueHandle ();
        GetCurrBigLevel ();
        itemCount = DictionaryManager.Instance.LevelList.Count;
        // The viewport width is the visible span in the backward-scroll bound.
        scrollRectWidth = (int) scrollRect.GetComponent<RectTransform> ().sizeDelta.x;
        // A fresh event replaces any listener added by an earlier Show, so repeated opens don't
        // register OnScrollValueChanged twice.
        scrollRect.onValueChanged = new ScrollRect.ScrollRectEvent ();
        scrollRect.onValueChanged.AddListener (OnScrollValueChanged);

        // The grid spans every stage, so scroll positions map directly to stage indices through
        // itemWidth.
        gridRect.sizeDelta = new Vector2 (itemWidth * itemCount, 1000);
        scrollRect.GetComponent<ScrollRectCenter> ().Init ();
        gameObject.SetActive (true);
        initScrollview ();

        // The previous-page arrow is hidden only when the first card is stage 0 and the current
        // stage is 0.
        if (upIndex == 0 && BigLevel == 0)
        {
            LastPage.gameObject.SetActive (false);
        }
        else
        {
            LastPage.gameObject.SetActive (true);
        }
        IsShow = true;
    }

    #region 切换语言
    private void ChangeLangueHandle ()
    {
        if (lastLangugeIndex != JsonManager.Instance.GetLanguageIndex ())
        {
            // On a language change the cards are destroyed and the saved layout cleared, so
            // initScrollview rebuilds everything from the current stage.
            for (int i = 0; i < ListScript.Count; i++)
            {
                Destroy (ListScript [i].gameObject);
            }
            ListScript.Clear ();
            level.Clear ();
            PosX.Clear ();
            GridPosX = 0;
        }
        lastLangugeIndex = JsonManager.Instance.GetLanguageIndex ();

    }
    #endregion

    public override void Hide ()
    {
        IsHide = true;
    }

    void initScrollview ()
    {
        // Three cards, or one per stage on a shorter list. The first card's stage keeps the last
        // card on a stage that exists.
        int count = Mathf.Min (3, itemCount);
        // Example: with 10 stages and BigLevel 9, count is 3 and first is min(9, 7) = 7. The cards
        // show stages 7, 8 and 9, and the grid is moved to -9 * itemWidth.
        int first = Mathf.Min (BigLevel, itemCount - count);
        // The grid jumps to the current stage only when no layout was saved; otherwise it returns
        // to the saved GridPosX, which is 0 after a clear.
        if (BigLevel != 0 && level.Count == 0)
        {
            upIndex = first;
            gridRect.anchoredPosition3D = new Vector3 (BigLevel * -itemWidth, gridRect.anchoredPosition3D.y, 0f);
        }
        else
        {
            upIndex = level.Count > 0 ? level [0] : 0;
            gridRect.anchoredPosition3D = new Vector3 (GridPosX, gridRect.anchoredPosition3D.y, 0f);
        }
        gridRect.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, 1000);
        instantiatCount = Mathf.CeilToInt (scrollRect.GetComponent<RectTransform> ().sizeDelta.x / itemWidth) + 1;

        int j = 0;

        // A new card j sits at (first + j) * itemWidth.
        for (int i = 0; i < count; i++)
        {
            if (j == ListScript.Count)
            {
                GameObject obj = Instantiate (prefab, gridRect.transform);
                obj.SetActive (true);
                obj.GetComponent<RectTransform> ().anchoredPosition = new Vector2 ((first + j) * itemWidth, 0);
                obj.transform.localScale = Vector3.one;
                ListScript.Add (obj.GetComponent<LevelItems> ());
                ListScript [j].Init (first + j);
            }
            else if (PosX.Count <= 0)
            {
                ListScript [j].GetComponent<RectTransform> ().anchoredPosition = new Vector2 ((first + j) * itemWidth, 0);
                ListScript [j].Init (first + j);
            }
            else
            {
                // PosX and level are sorted separately, so the j-th smallest x is paired with the
                // j-th smallest stage.
                ListScript [j].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (PosX [j], 0);
                ListScript [j].Init (level [j]);
            }
            j++;
        }

        // botomIndex is the stage of the last card, such as 9 for three cards starting at 7.
        botomIndex = ListScript.Count - 1 + upIndex;
        postionX = Mathf.Abs ((int) gridRect.anchoredPosition.x);
        // oldMoveIndex is the number of whole card widths scrolled, the baseline for counting
        // boundary crossings.
        oldMoveIndex = Mathf.FloorToInt (Mathf.Abs (gridRect.anchoredPosition.x / itemWidth));
    }

    private void Update ()
    {
        Show_Alpha ();
        Hide_Alpha ();

    }

    void OnScrollValueChanged (Vector2 vec)
    {
        // Scrolling forward moves the grid left, so negating x gives a growing positive offset.
        int moveOffset = (int) -gridRect.anchoredPosition.x;
        int moveIndex = Mathf.FloorToInt (Mathf.Abs (gridRect.anchoredPosition.x / itemWidth));
        // One card is recycled per boundary crossed since the last handled move. With itemWidth
        // 600, going from 1100 to 1300 moves from index 1 to 2, giving one forward shift.
        int moveCount = Mathf.Abs (moveIndex - oldMoveIndex);

        for (int i = 0; i < moveCount; i++)
        {
            // Forward shift: the offset grew past the first card's width, and a stage still exists
            // after the last card.
            if (moveOffset > itemWidth && moveOffset > postionX && botomIndex < itemCount - 1)
            {
                oldMoveIndex = moveIndex;
                upIndex++;
                botomIndex++;
                updateListviewPos (true);
            }
            else if (moveOffset >= 0 && moveOffset < postionX && upIndex > 0 && moveOffset + scrollRectWidth < (itemCount - 1) * itemWidth)
            {
                oldMoveIndex = moveIndex;
                upIndex--;
                botomIndex--;
                updateListviewPos (false);
            }
        }
        // Stored after the loop, so the next call can tell the scroll direction by comparing
        // against it.
        postionX = moveOffset;
    }

    void updateListviewPos (bool isMoveUp)
    {
        int index = 0;
        //向上移
        if (isMoveUp)
        {
            // Moving forward, the leftmost card becomes the last one, showing stage botomIndex at
            // its own slot in the grid.
            GameObject obj = ListScript [index].gameObject;
            ListScript.RemoveAt (index);
            ListScript.Add (obj.GetComponent<LevelItems> ());
            ListScript [ListScript.Count - 1].Init (botomIndex);
            ListScript [ListScript.Count - 1].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (botomIndex * itemWidth, 0);
        }
        //向下移
        else
        {
            // Moving backward, the last card is removed first, and is then placed one card width
            // left of the leftmost card that remains.
            index = ListScript.Count - 1;
            GameObject obj = ListScript [index].gameObject;
            ListScript.RemoveAt (index);
            GetMinPosX ();
            ListScript.Insert (0, obj.GetComponent<LevelItems> ());
            ListScript [0].Init (upIndex);
            ListScript [0].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (MinPox - itemWidth, 0);
        }
    }

    void GetMinPosX ()
    {
        // Finds the smallest x among the cards; ListScript must not be empty.
        MinPox = ListScript [0].GetComponent<RectTransform> ().anchoredPosition3D.x;
        for (int i = 0; i < ListScript.Count; i++)
        {
            if (ListScript [i].GetComponent<RectTransform> ().anchoredPosition3D.x < MinPox)
            {
                MinPox = ListScript [i].GetComponent<RectTransform> ().anchoredPosition3D.x;
            }
        }
    }

    public void OnPressLastPage ()
    {
        // Both arrows are disabled until SetFlipPageShow runs 0.2 s later, after the 0.1 s tween
        // has finished, so a press can't start a second move mid-tween.
        LastPage.enabled = false;
        NextPage.enabled = false;
        // Moving the grid right by one card width brings the previous stage into view.
        Vector3 mV3 = new Vector3 (gridRect.localPosition.x + itemWidth, gridRect.localPosition.y, 0);
        MoveToPosx = (int) mV3.x;
        iTween.MoveTo (gridRect.gameObject, iTween.Hash ("position", mV3, "time", 0.1f, "isLocal", true));
        Sound.instance.PlayButton ();
        StartCoroutine (SetFlipPageShow ());
    }

    public void OnPressNextPage ()
    {
        LastPage.enabled = false;
        NextPage.enabled = false;
        // Moving the grid left by one card width brings the next stage into view.
        Vector3 mV3 = new Vector3 (gridRect.localPosition.x - itemWidth, gridRect.localPosition.y, 0);
        MoveToPosx = (int) mV3.x;
        iTween.MoveTo (gridRect.gameObject, iTween.Hash ("position", mV3, "time", 0.1f, "isLocal", true));
        Sound.instance.PlayButton ();
        StartCoroutine (SetFlipPageShow ());
    }

    public IEnumerator SetFlipPageShow ()
    {
        yield return new WaitForSeconds (0.2f);
        LastPage.enabled = true;
        NextPage.enabled = true;
        if ((int) gridRect.anchoredPosition3D.x == 0)
        {
            LastPage.gameObject.SetActive (false);
        }
        else
        {
            LastPage.gameObject.SetActive (true);
        }
        // Hides the next arrow once the grid x is at or below the position ScrollRectCenter
        // recorded for the last stage.
        if ((int) gridRect.anchoredPosition3D.x <= SRCenter._childrenPos [DictionaryManager.Instance.LevelList.Count - 1])
        {
            NextPage.gameObject.SetActive (false);
        }
        else
        {
            NextPage.gameObject.SetActive (true);
        }
    }

    public void OnPressBackHandler ()
    {
        Hide ();
        UIManager.Instance.Show ("MainUI");
    }
    /// <summary>
    /// Destroys every card and zeroes the index state; it does not clear the saved layout in level,
    /// PosX and GridPosX.
    /// </summary>
    private void Destroy ()
    {
        for (int i = 0; i < ListScript.Count; i++)
        {
            Destroy (ListScript [i].gameObject);
        }
        ListScript.Clear ();
        upIndex = 0;
        botomIndex = 0;
        oldMoveIndex = 0;
        postionX = 0;
    }

    public void GetLevel ()
    {
        // Saves each card's stage and x position, plus the grid x, so the next Show can put the
        // strip back where it was.
        level.Clear ();
        PosX.Clear ();
        for (int i = 0; i < ListScript.Count; i++)
        {
            level.Add (ListScript [i].Big_level);
            PosX.Add (ListScript [i].GetComponent<RectTransform> ().anchoredPosition3D.x);
        }
        level.Sort ();
        PosX.Sort ();
        GridPosX = gridRect.anchoredPosition3D.x;
    }

    private void GetCurrBigLevel ()
    {
        int totalLevel = 0;
        // Finds the first stage whose running level total passes the saved MaxLevel. With
        // LevelList 10, 15, 20 and MaxLevel 12, stage 0 totals 10 and stage 1 totals 25, so
        // BigLevel is 1. If no stage passes it, BigLevel keeps its previous value.
        for (int i = 0; i < DictionaryManager.Instance.LevelList.Count; i++)
        {
            totalLevel += DictionaryManager.Instance.LevelList [i];
            int MaxLevel = PlayerPrefs.GetInt ("MaxLevel" + JsonManager.Instance.GetLanguageIndex ());
            if (totalLevel > MaxLevel)
            {
                BigLevel = i;
                break;
            }
        }
    }

    private void Show_Alpha ()
    {
        if (IsShow)
        {
            // Alpha rises 0.06 per frame, so the fade takes 17 frames to reach 1 whatever the
            // frame rate.
            showTimeDeltaTime += 0.06f;
            float CanvasAlpha = showTimeDeltaTime > 1 ? 1 : showTimeDeltaTime;
            Croup.alpha = CanvasAlpha;
            if (CanvasAlpha == 1)
            {
                IsShow = false;
            }
        }
    }
    private void Hide_Alpha ()
    {
        if (IsHide)
        {
            // The fade-out also takes 17 frames; the panel is deactivated only once alpha is
            // clamped to 0.
            hideTimeDeltaTime -= 0.06f;
            float CanvasAlpha = hideTimeDeltaTime < 0 ? 0 : hideTimeDeltaTime;
            Croup.alpha = CanvasAlpha;
            if (CanvasAlpha == 0)
            {
                gameObject.SetActive (false);
                IsHide = false;
            }
        }
    }

}
