using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the level select scroll view: _childrenPos holds the grid position that centres each stage's
/// card.
/// </summary>
public class ScrollRectCenter : MonoBehaviour
{
    public float[] _childrenPos;

    /// <summary>
    /// Called once the grid is sized to one card width per stage. Stage i is centred when the grid
    /// sits i card widths to the left, e.g. 3 stages at 600 give 0, -600, -1200.
    /// </summary>
    public void Init()
    {
        RectTransform content = GetComponent<ScrollRect>().content;
        int count = DictionaryManager.Instance.LevelList.Count;
        float itemWidth = content.sizeDelta.x / count;
        _childrenPos = new float[count];
        for (int i = 0; i < count; i++)
        {
            _childrenPos[i] = -i * itemWidth;
        }
    }
}
