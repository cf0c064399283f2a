/*
 * Pools letter GameObjects through a lazily created singleton with a FIFO queue of inactive
 * instances cloned from MonoUtils.instance.letter. preLoad creates disabled clones up front.
 * getItem reuses a queued instance or clones a new one when none are left. DestroyItem restores
 * the object's scale, parent and LetterText state (animation, alpha, touchability, mask) before
 * queuing it, so a reused letter starts from the same state as a new clone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LetterTextPoolManager
{
    private static LetterTextPoolManager instance = null;

    private Queue<GameObject> unUsedGameObjectList = new Queue<GameObject>();

    private LetterTextPoolManager()
    {

    }

    public static LetterTextPoolManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LetterTextPoolManager();
            }
            return instance;
        }

    }

    public void preLoad(int count)
    {
        for (int i = 0; i < count; i++)
        {
            var letter = GameObject.Instantiate(MonoUtils.instance.letter);
            letter.SetActive(false);
            unUsedGameObjectList.Enqueue(letter);
        }
    }

    public GameObject getItem()
    {
        if (unUsedGameObjectList.Count == 0)
        {
            // When the queue is empty a new clone is returned instead, so callers never get null
            // here.
            return GameObject.Instantiate(MonoUtils.instance.letter);
        }

        GameObject letter = unUsedGameObjectList.Dequeue();
        letter.gameObject.SetActive(true);
        return letter;
    }

    public void DestroyItem(GameObject gameObject)
    {
        // Skipping objects already queued keeps a double release from putting one instance in the
        // queue twice.
        if (unUsedGameObjectList.Contains(gameObject))
        {
            return;
        }

        gameObject.gameObject.SetActive(false);
        gameObject.transform.parent = null;
        gameObject.transform.localScale = Vector3.one;

        // Every object passed in must carry a LetterText component; otherwise GetComponent returns
        // null and the next line throws.
        LetterText letterText = gameObject.GetComponent<LetterText>();
        letterText.Ani.StopPlayback();
        letterText.Text.SetColorAlpha(1);
        letterText.CanBeTouch = true;
        letterText.Mask.SetColorAlpha(0);
        letterText.ShowMask = false;
        letterText.Text.transform.localScale = Vector3.one;
        unUsedGameObjectList.Enqueue(gameObject);

    }
}
