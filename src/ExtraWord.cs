using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the bonus words found in the level.
/// </summary>
public class ExtraWord : MonoBehaviour
{
    public static ExtraWord instance;
    public List<string> extraWords = new List<string>();

    void Awake()
    {
        instance = this;
    }
}
