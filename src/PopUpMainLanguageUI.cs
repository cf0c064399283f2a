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

    public void OnPressEnglish()
    {
        ChangeLanguage(0);
    }

    public void OnPressFrench()
    {
        ChangeLanguage(1);
    }

    public void OnPressGerman()
    {
        ChangeLanguage(2);
    }

    public void OnPressDenmark()
    {
        ChangeLanguage(3);
    }

    public void OnPressSweden()
    {
        ChangeLanguage(4);
    }

    public void OnPressNorway()
    {
        ChangeLanguage(5);
    }

    public void OnPressFinland()
    {
        ChangeLanguage(6);
    }

    public void OnPressClose()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        Close();
    }

    /// <summary>
    /// Texts, level and daily lists and progress all follow the stored name; progress is kept per
    /// language under its own index, so the other languages' progress stays as it was.
    /// </summary>
    void ChangeLanguage(int index)
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        string language = LanguageNames[index];
        PlayerPrefs.SetString(DictionaryManager.PrefKeyLan, language);
        JsonManager.Instance.ChangeLanguage(language);
        UIManager.Instance.StartCoroutine(DictionaryManager.Instance.ChangeDictionary(language));
        UIManager.Instance.UpDateAllText();
        MainUI mainUI = UIManager.Instance.DicUI[UIManager.Instance.MainUIName] as MainUI;
        mainUI.UpdateLanguageIcon();
        mainUI.refreshDailyButton();
        Close();
    }

    void Close()
    {
        Hide();
        // Opened by the launcher on a first launch: the first screen opens only now.
        if (Luancher.instance != null && Luancher.instance.needJump)
        {
            Luancher.instance.gotoNectPage();
        }
    }
}
