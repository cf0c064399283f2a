using System.Collections.Generic;
using UnityEngine;

public class PopUpMainLanguageUI : BaseUI
{
    /// <summary>
    /// The language names stored under "Languages", in the order of Flags.
    /// </summary>
    public static string[] LanguageNames = { "English", "French", "German", "Denmark", "Sweden", "Norway", "Finland" };
    public List<Sprite> Flags = new List<Sprite>();

    /// <summary>
    /// The flag of the language being played; an unknown name shows the English flag.
    /// </summary>
    public Sprite GetCurrentFlag()
    {
        int index = System.Array.IndexOf(LanguageNames, PlayerPrefs.GetString("Languages", "English"));
        return Flags[Mathf.Max(index, 0)];
    }
}
