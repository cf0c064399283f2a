using UnityEngine;

/// <summary>
/// Shows a localized text on its Text.
/// </summary>
public class LocalizationText : MonoBehaviour
{
    public void UpdateText()
    {
        throw new System.NotImplementedException("issue 9 Language");
    }
}
