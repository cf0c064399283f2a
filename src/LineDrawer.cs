using UnityEngine;

/// <summary>
/// Takes the player's drag over the pan letters; pop-ups turn IsDrag off while they are open.
/// </summary>
public class LineDrawer : MonoBehaviour
{
    public static LineDrawer instance;
    public bool IsDrag = true;

    void Awake()
    {
        instance = this;
    }
}
