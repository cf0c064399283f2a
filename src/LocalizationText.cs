using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a localized text on its Text. It registers itself with UIManager when it wakes, so that
/// UIManager.UpDateAllText refreshes it after a language change.
/// </summary>
public class LocalizationText : MonoBehaviour
{
    /// <summary>
    /// The key of the text in the language tables.
    /// </summary>
    public string key;

    void Awake()
    {
        UIManager.Instance.AllLocalText.Add(this);
        UpdateText();
    }

    public void UpdateText()
    {
        GetComponent<Text>().text = LocalizedLanguage.Instance.GetLocalStr(key);
    }
}
