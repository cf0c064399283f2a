using UnityEngine;

/// <summary>
/// On the level select scroll view: _childrenPos holds the grid position that centres each stage's
/// card.
/// </summary>
public class ScrollRectCenter : MonoBehaviour
{
    public float[] _childrenPos;

    public void Init()
    {
        throw new System.NotImplementedException("issue 5 Level select");
    }
}
