using System;
using System.Collections;
using UnityEngine;

public class Timer
{
    /// <summary>
    /// Runs task once after delay seconds, as a coroutine on owner; it stops with owner.
    /// </summary>
    public static void Schedule(MonoBehaviour owner, float delay, Action task)
    {
        owner.StartCoroutine(Run(delay, task));
    }

    private static IEnumerator Run(float delay, Action task)
    {
        yield return new WaitForSeconds(delay);
        task();
    }
}
