using UnityEngine;

/// <summary>
/// Holds the templates that the cell, letter and line pools copy.
/// </summary>
public class MonoUtils : MonoBehaviour
{
    public static MonoUtils instance;
    public Cell cell;
    public GameObject letter;
    public LineWord lineWord;

    void Awake()
    {
        instance = this;
    }
}
