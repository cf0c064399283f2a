using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One answer of the level laid out on the grid, with its cells.
/// </summary>
public class LineWord : MonoBehaviour
{
    public enum LineDir
    {
        None,
        Horizontal,
        Vertical
    }

    public string answer;
    public List<Cell> cells = new List<Cell>();
    public LineDir direction = LineDir.None;
    public int numLetters;
    public bool isShown = false;
    public bool IsRewardHit = false;
    public bool isCheckable = true;

    /// <summary>
    /// True while a bee not yet caught sits on one of its cells.
    /// </summary>
    public bool hasBee()
    {
        return cells.Exists(x => x.dailyTouchState == Cell.TouchState_NotYet);
    }
}
