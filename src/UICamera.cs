using UnityEngine;

/// <summary>
/// Gives half the screen's size in canvas units.
/// </summary>
public class UICamera : MonoBehaviour
{
    public static UICamera instance;

    /// <summary>
    /// The canvas's reference resolution; the canvas scales it to fill the screen.
    /// </summary>
    public Vector2 canvasSize = new Vector2(1080, 1920);

    void Awake()
    {
        instance = this;
    }

    public float GetWidth()
    {
        return canvasSize.x / 2;
    }

    public float GetHeight()
    {
        return canvasSize.y / 2;
    }
}
