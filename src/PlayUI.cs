using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The play screen: the grid's lines, the cell effects and the shop icon that coins fly to.
/// </summary>
public class PlayUI : BaseUI
{
    public static bool IsNextBigLevel = false;

    public List<LineWord> lines = new List<LineWord>();
    public GameObject[] CellEct;
    public Transform CellEctTF;
    public Transform ShopTF;
    public Transform ShopIconTF;
    public CoinsAniManager CoinsAniScript;
    public Animation TitleAni;
    public bool mIsDaily = false;

    public void FreeHintsAndStarsUIShow()
    {
        throw new System.NotImplementedException("issue 4 Play a level");
    }
}
