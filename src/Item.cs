/*
 * Drives one level button on the level-select screen. Init turns a position inside a chapter into
 * a global level number. SetImage then picks the unlocked, current or locked look by comparing
 * that number with the saved progress of the current language. Pressing the button saves the level
 * and opens the play screen.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 普通关卡的每一项
/// </summary>
public class Item : MonoBehaviour {

    /// <summary>
    /// 解锁状态 解锁/已锁定
    /// </summary>
    public Sprite[] Sprites;
    public Image ImageBg;
    public Text Text;
    public int Level;
    public Button Btn;
    public int Big_Level;

    public GameObject LockObj;
    public GameObject RingObj;

    public void Init(int index, int big_Level)
    {
        Level = index - 1 + TotalLevel(big_Level);
        Text.text = (Level + 1).ToString();
        Big_Level = big_Level;
        SetImage();
    }

    public void SetImage()
    {
        // This is the saved MaxLevel plus one. With a saved 4, Level 3 (shown as 4) is unlocked,
        // Level 4 is current and Level 5 is locked.
        int maxLevel = PlayerPrefs.GetInt("MaxLevel" + JsonManager.Instance.GetLanguageIndex(), 0) + 1;
        if (maxLevel > Level + 1)//当前等级大于开始的level 则已解锁
        {
            ImageBg.sprite = Sprites[0];
            LockObj.SetActive(false);
            RingObj.SetActive(false);
            Text.color = Color.white;
            Btn.enabled = true;
            Text.gameObject.SetActive(true);
        }
        else if (maxLevel == Level + 1)//可解锁未解锁
        {
            Btn.enabled = true;
            // Only the button at the saved progress edge reaches this branch, so its chapter
            // becomes the stored Big_Level.
            PlayerPrefs.SetInt("Big_Level", Big_Level);
            ImageBg.sprite = Sprites[1];
            Text.color = Color.white;
            Text.gameObject.SetActive(true);
            RingObj.SetActive(true);
            LockObj.SetActive(false);
        }
        else if (maxLevel < Level + 1)//当前等级小于开始的level 则已锁定
        {
            ImageBg.sprite = Sprites[1];
            Btn.enabled = false;
            RingObj.SetActive(false);
            LockObj.SetActive(true);
            Text.gameObject.SetActive(false);
        }
    }

    public void OnPressPlayUI()
    {
        LevelSelectUI levelSelectUI = UIManager.Instance.DicUI[UIManager.Instance.LevelSelectUIUIIName] as LevelSelectUI;
        levelSelectUI.GetLevel();
        // The level is saved and initialised before PlayUI is shown; setting mIsDaily to false
        // marks a normal level.
        GameLevelController.saveCurLevel(false, Level);
        GameLevelController.Instance.mIsDaily = false;
        GameLevelController.Instance.InitLevel();
        Sound.instance.PlayButton(Sound.Button.Default);
        UIManager.Instance.Show("PlayUI");
        UIManager.Instance.Hide("LevelSelectUI");
    }

    /// <summary>
    /// Sums the level counts of all earlier chapters. With LevelList 20, 30 and chapter 2 it gives
    /// 50, so index 1 becomes Level 50, shown as 51.
    /// </summary>
    private int TotalLevel(int Big_Level)
    {
        int levels = 0;
        if (Big_Level == 0)
            levels = 0;
        for (int i = 0; i < Big_Level; i++)
        {
            levels += DictionaryManager.Instance.LevelList[i];
        }
        return levels;
    }
}
