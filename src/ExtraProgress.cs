/*
 * Draws a progress bar by setting its RectTransform width to the share of current out of target,
 * and assigning current redraws it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExtraProgress : MonoBehaviour
{
    private RectTransform rt;
    public float maxWidth;
    public float target;
    public float _current;
    public float current
    {
        get {
            return _current;
        }
        set
        {
            _current = value;
            UpdateUI();
        }
    }
    void Awake()
    {
        rt = GetComponent<RectTransform>();
        // The width at Awake counts as full, so the layout must set the full size first.
        maxWidth = rt.rect.width;
    }

    private void UpdateUI()
    {
        if(target == 0)
        {
            return;
        }
        // With maxWidth 200, current 3 and target 4 the width becomes 150; a target of 0 leaves
        // the width unchanged.
        float per = Mathf.Clamp(current / target, 0, 1);
        rt.sizeDelta = new Vector2(maxWidth * per, rt.rect.height);
    }
}
