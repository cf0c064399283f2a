using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pan of letters the player draws words from.
/// </summary>
public class Pan : MonoBehaviour
{
    public static Pan instance;
    public Image pan;
    public List<LetterText> letterTexts = new List<LetterText>();
    // The letters sit on a circle of this radius around the pan's centre.
    public float radius = 150f;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Puts the level word's letters on the pan in a random order.
    /// </summary>
    public void SetLetters(string word)
    {
        List<char> letters = new List<char>(word);
        for (int i = 0; i < word.Length; i++)
        {
            GameObject go = LetterTextPoolManager.Instance.getItem();
            go.SetActive(true);
            go.transform.SetParent(transform, false);
            go.transform.localPosition = GetPlace(i, word.Length);
            LetterText letterText = go.GetComponent<LetterText>();
            int k = Random.Range(0, letters.Count);
            letterText.SetText(letters[k].ToString());
            letters.RemoveAt(k);
            // Long words get smaller letters so that they keep apart on the circle.
            letterText.SetScale(Mathf.Min(1f, 6f / word.Length));
            letterTexts.Add(letterText);
        }
    }

    /// <summary>
    /// Moves every letter to the place of another (Sattolo's shuffle).
    /// </summary>
    public void Shuffle()
    {
        List<Vector3> places = letterTexts.ConvertAll(x => x.transform.localPosition);
        for (int i = places.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i);
            Vector3 place = places[i];
            places[i] = places[j];
            places[j] = place;
        }
        for (int i = 0; i < letterTexts.Count; i++)
        {
            iTween.MoveTo(letterTexts[i].gameObject, iTween.Hash("position", places[i], "time", 0.3f, "isLocal", true));
        }
    }

    /// <summary>
    /// The i-th of count places, clockwise from the top of the circle.
    /// </summary>
    Vector3 GetPlace(int i, int count)
    {
        float angle = Mathf.PI / 2 - 2 * Mathf.PI * i / count;
        return new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0) * radius;
    }

    public void EnableLetters(bool enable)
    {
        for (int i = 0; i < letterTexts.Count; i++)
        {
            EnableLetter(letterTexts[i], enable);
        }
    }

    /// <summary>
    /// Only the letters marked true can be touched; the others are masked.
    /// </summary>
    public void EnableLetters(bool[] enables)
    {
        for (int i = 0; i < letterTexts.Count && i < enables.Length; i++)
        {
            EnableLetter(letterTexts[i], enables[i]);
        }
    }

    void EnableLetter(LetterText letterText, bool enable)
    {
        letterText.CanBeTouch = enable;
        letterText.ShowMask = !enable;
    }
}
