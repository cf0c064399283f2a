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
        throw new System.NotImplementedException("issue 4 Play a level");
    }

    public void EnableLetters(bool[] enables)
    {
        throw new System.NotImplementedException("issue 4 Play a level");
    }
}
