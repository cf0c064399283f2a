/*
 * Plays one randomly chosen compliment animation at a time, starts a particle burst partway
 * through and hides the animation again. ShowRandom must run as a coroutine, and the IsExist flag
 * makes a call that arrives during playback do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Compliment : MonoBehaviour
{
    public Animation[] sprites;
    private int random;
    private bool IsExist;

    private PlayUI playUI;

    public ParticleSystem Ect;

    void Start()
    {
        playUI = UIManager.Instance.DicUI[UIManager.Instance.PlayUIName] as PlayUI;
    }

    public IEnumerator ShowRandom()
    {
        //  防止动画重叠
        if (IsExist) {
            yield return new WaitForSeconds(0f);
        }
        else {
            // This local shadows the random field, so the field is never set.
            int random = Random.Range(0, sprites.Length);
            sprites[random].gameObject.SetActive(true);
            sprites[random].CrossFade("Play");
            IsExist = true;
            // The animation stays visible for 2.2 seconds in total, with the particles starting at
            // 0.7 seconds.
            yield return new WaitForSeconds(0.7f);
            Ect.Play();
            yield return new WaitForSeconds(1.5f);
            sprites[random].gameObject.SetActive(false);
            IsExist = false;
        }
    }

    /// <summary>
    /// Hides every sprite but leaves IsExist unchanged, so a running ShowRandom still clears the
    /// flag when it finishes.
    /// </summary>
    public void Hide()
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].gameObject.SetActive(false);
        }
    }

    public IEnumerator WaitReset()
    {
        yield return new WaitForSeconds(0.5f);
    }
}
