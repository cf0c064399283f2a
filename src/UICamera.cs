using UnityEngine;

/// <summary>
/// Gives half the screen's size in canvas units.
/// </summary>
public class UICamera : MonoBehaviour
{
    public static UICamera instance;

    void Awake()
    {
        instance = this;
    }

    public float GetWidth()
    {
        throw new System.NotImplementedException("issue 12 remaining components");
    }

    public float GetHeight()
    {
        throw new System.NotImplementedException("issue 12 remaining components");
    }
}
