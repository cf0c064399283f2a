using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Takes the player's drag over the pan letters; pop-ups turn IsDrag off while they are open.
/// </summary>
public class LineDrawer : MonoBehaviour
{
    public static LineDrawer instance;
    public bool IsDrag = true;
    // A letter is touched within this distance of its centre, times its scale.
    public float letterRadius = 45f;
    private List<LetterText> selected = new List<LetterText>();

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (!IsDrag)
        {
            ClearSelected();
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            ClearSelected();
            if (SelectTouched())
            {
                TutorialManager.DealMessage(TutorialMessageType.OPERATER);
            }
        }
        else if (Input.GetMouseButton(0))
        {
            if (selected.Count > 0)
            {
                SelectTouched();
            }
        }
        else if (selected.Count > 0)
        {
            string word = string.Empty;
            foreach (LetterText letterText in selected)
            {
                word += letterText.letter;
            }
            ClearSelected();
            GameLevelController.Instance.CheckWord(word);
        }
    }

    /// <summary>
    /// Adds the letter under the pointer, if it can be touched and is not in the word yet.
    /// </summary>
    bool SelectTouched()
    {
        LetterText touched = Pan.instance.letterTexts.Find(x => x.CanBeTouch && !selected.Contains(x)
            && Vector3.Distance(Input.mousePosition, x.transform.position) < letterRadius * x.transform.lossyScale.x);
        if (touched == null)
        {
            return false;
        }
        selected.Add(touched);
        touched.Text.transform.localScale = Vector3.one * 1.2f;
        return true;
    }

    void ClearSelected()
    {
        foreach (LetterText letterText in selected)
        {
            letterText.Text.transform.localScale = Vector3.one;
        }
        selected.Clear();
    }
}
