/*
 * Fills one stage card of the level picker. Init takes a stage index, reads how many levels that
 * stage holds, and lays out one pooled Item per level in a three-column grid. It then shows how
 * many of those levels the player has reached. The level count set in Init drives both CreateItem
 * and SetGridSize. TotalLevel sums the levels of earlier stages, which lets SetProgress turn the
 * saved overall maximum into a count within this stage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelItems : BaseUI
{
    public RectTransform SpriteBGSize;
    public Text Title;
    public Text Des1;
    public Text Des2;

    public float width;

    /// <summary>
    /// Spawned Items are kept across Init calls and reused; any beyond the current level count are
    /// hidden rather than destroyed.
    /// </summary>
    private List<Item> ItemList = new List<Item> ();
    public GameObject Prefab;
    public RectTransform ParentTF;
    public Text Progress;
    public int level;
    public int Big_level;
    public int totalLevel;

    public void Init (int Index)
    {
        // Sets the content's vertical offset to 0, so a reused card starts scrolled to its top
        // row.
        ParentTF.anchoredPosition3D = new Vector3 (ParentTF.anchoredPosition3D.x, 0f, 0f);
        level = DictionaryManager.Instance.LevelList [Index];
        Big_level = Index;
        Title.text = "LEVEL LIST";
        Des1.text = LocalizedLanguage.Instance.GetLocalStr ("stage") + " " + (Index + 1);
        Des2.text = string.Format (LocalizedLanguage.Instance.GetLocalStr ("up_to_letters"), DictionaryManager.Instance.WordLength [Index]);
        // CreateItem and SetGridSize both rely on level, so it must be set first. TotalLevel must
        // run before SetProgress reads totalLevel.
        CreateItem (level);
        SetGridSize ();
        totalLevel = TotalLevel (Index);
        SetProgress ();
    }

    void CreateItem (int level)
    {
        int index = 0;
        for (int i = 0; i < level; i++)
        {
            if (index == ItemList.Count)
            {
                GameObject obj = GameObject.Instantiate (Prefab, ParentTF);
                obj.transform.localScale = Vector3.one;
                ItemList.Add (obj.GetComponent<Item> ());
                // The indexer runs before the argument, so index is already incremented when Init
                // receives it, and items are numbered from 1.
                ItemList [index++].Init (index, Big_level);
            }
            else
            {
                ItemList [index].gameObject.SetActive (true);
                ItemList [index++].Init (index, Big_level);
            }
        }

        // Hides pooled items left over from a stage with more levels.
        for (int i = index; i < ItemList.Count; i++)
        {
            ItemList [i].gameObject.SetActive (false);
        }
        
    }

    void SetGridSize ()
    {
        // Row count is level / 3 rounded up: 10 levels give 4 rows and a height of 4 * 166 - 35 =
        // 629.
        int rows = level % 3 == 0 ? level / 3 : level / 3 + 1;
        ParentTF.sizeDelta = new Vector2 (ParentTF.sizeDelta.x, rows * 166 - 35);
    }

    int TotalLevel (int Big_Level)
    {
        // Sums the levels of every stage before Big_Level. With LevelList starting 10, 15 and
        // Big_Level 2 the sum is 25; stage 0 gives 0.
        int totalLevel = 0;
        if (Big_Level == 0)
        {
            totalLevel = 0;
        }
        for (int i = 0; i < Big_Level; i++)
        {
            totalLevel += DictionaryManager.Instance.LevelList [i];
        }
        return totalLevel;
    }

    void SetProgress ()
    {
        // MaxLevel is an overall level number saved per language. With totalLevel 25 and level 15,
        // a max of 30 shows 5/15 and 40 shows 15/15 through the next branch. Anything above 40
        // shows 15/15 here, and 25 or less shows 0/15.
        if (PlayerPrefs.GetInt ("MaxLevel" + JsonManager.Instance.GetLanguageIndex (), 0) > level + totalLevel)
        {
            Progress.text = level + "/" + level;
        }
        else if (PlayerPrefs.GetInt ("MaxLevel" + JsonManager.Instance.GetLanguageIndex (), 0) - totalLevel > 0)
        {
            Progress.text = (PlayerPrefs.GetInt ("MaxLevel" + JsonManager.Instance.GetLanguageIndex (), 0) - totalLevel) + "/" + level;
        }
        else
        {
            Progress.text = "0/" + level;
        }
    }


}
