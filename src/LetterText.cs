/*
 * A letter tile that stores its letter in upper case and shows it in two Text fields. After each
 * ShowMask change it fades its mask toward 0.6 or 0 alpha, and it briefly borrows a finishing
 * effect from PlayUI's CellEct pool.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class LetterText : MonoBehaviour
{
    [NonSerialized]
    public string letter;
    public Animator Ani;
    public Text Mask;
    public Text Text;
    private float lastChangeTime = 0;
    private float startAlpha = 0;
    private PlayUI playui;
    private bool showMask = false;
    public float scale = 1f;

    public bool CanBeTouch
    {
        get
        {
            return canBeTouch;
        }

        set
        {
            canBeTouch = value;
        }
    }

    public bool ShowMask
    {
        get
        {
            return showMask;
        }

        // Captures the current alpha and time, so the fade restarts from wherever it stands.
        set
        {
            showMask = value;
            startAlpha = Mask.color.a;
            lastChangeTime = Time.realtimeSinceStartup;
        }
    }

    private bool canBeTouch = true;

    void Start()
    {
        playui = UIManager.Instance.DicUI[UIManager.Instance.PlayUIName] as PlayUI;
    }

    public void SetText(string letter)
    {
        // Only the stored letter is upper-cased; both Texts show the argument as given.
        this.letter = letter.ToUpper();
        Mask.text = letter;
        Text.text = letter;
    }

    public void SetScale(float scale)
    {
        this.scale = scale;
        transform.localScale = new Vector3(scale, scale, scale);
    }

    public void Update()
    {

        // The Lerp factor is the elapsed time doubled, so the target is reached at 0.5 s. For
        // example, fading in from 0, 0.25 s gives 0.3. The 0.6 s window lets a late frame land on
        // the clamped target.
        if (Time.realtimeSinceStartup - lastChangeTime < 0.6f)
        {
            if (ShowMask)
            {
                Mask.SetColorAlpha(Mathf.Lerp(startAlpha, 0.6f, (Time.realtimeSinceStartup - lastChangeTime) * 2));
            }
            else
            {
                Mask.SetColorAlpha(Mathf.Lerp(startAlpha, 0f, (Time.realtimeSinceStartup - lastChangeTime) * 2));
            }
        }
    }

    /// <summary>
    /// Relies on playui being set in Start. After 0.3 s it attaches effect index to this tile at
    /// half scale, then after another 0.3 s hands it back to CellEctTF hidden.
    /// </summary>
    public IEnumerator PlayFInishEct(int index)
    {
        yield return new WaitForSeconds(0.3f);
        playui.CellEct[index].transform.SetParent(transform);
        playui.CellEct[index].transform.position = transform.position;
        playui.CellEct[index].transform.localScale = Vector3.one * 0.5f;
        playui.CellEct[index].gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        playui.CellEct[index].transform.SetParent(playui.CellEctTF);
        playui.CellEct[index].transform.position = playui.CellEctTF.position;
        playui.CellEct[index].gameObject.SetActive(false);
    }
}
