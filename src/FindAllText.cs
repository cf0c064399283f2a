/*
 * Keeps the first awakened instance as a static singleton and refreshes every loaded
 * LocalizationText by calling UpdateText on each one.
 */
using UnityEngine;

public class FindAllText : MonoBehaviour
{
    public static FindAllText instance;
    public Object[] gameobj;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void FindText()
    {
        // FindObjectsOfTypeAll also returns inactive objects, so hidden texts get refreshed too.
        LocalizationText[] texts = (LocalizationText[])Resources.FindObjectsOfTypeAll(typeof(LocalizationText));
        foreach (LocalizationText item in texts)
        {
            item.UpdateText();
        }
    }
}
