using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pan of letters the player draws words from.
/// </summary>
public class Pan : MonoBehaviour
{
    public static Pan instance;
    public Image pan;
    public List<LetterText> letterTexts = new List<LetterText>();

    void Awake()
    {
        instance = this;
    }

    public void EnableLetters(bool enable)
    {
        for (int i = 0; i < letterTexts.Count; i++)
        {
            EnableLetter(letterTexts[i], enable);
        }
    }

    /// <summary>
    /// Only the letters marked true can be touched; the others are masked.
    /// </summary>
    public void EnableLetters(bool[] enables)
    {
        for (int i = 0; i < letterTexts.Count && i < enables.Length; i++)
        {
            EnableLetter(letterTexts[i], enables[i]);
        }
    }

    void EnableLetter(LetterText letterText, bool enable)
    {
        letterText.CanBeTouch = enable;
        letterText.ShowMask = !enable;
    }
}
