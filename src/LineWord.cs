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

    public bool hasBee()
    {
        throw new System.NotImplementedException("issue 6 Daily puzzle");
    }
}
