/*
 * Pools MonoBehaviour components created from one Resources prefab. Get returns a released
 * instance when one is queued, and otherwise instantiates a new copy of the prefab, loading it on
 * first need.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class PoolManager<T> where T : MonoBehaviour
{
    private List<T> list;
    private Queue<T> notUsedQueue;
    private int usedCount;
    private string prefabPath;
    private UnityEngine.Object asset;

    public PoolManager(string prefabPath)
    {
        list = new List<T>();
        notUsedQueue = new Queue<T>();
        this.prefabPath = prefabPath;
        usedCount = 0;
    }

    public T Get()
    {
        if (notUsedQueue.Count == 0)
        {
            // The prefab is loaded once and cached in asset, so later misses only instantiate.
            if (asset == null)
            {
                asset = Resources.Load(prefabPath);
            }
            list.Add((UnityEngine.Object.Instantiate(asset) as GameObject).GetComponent<T>());
            return list[list.Count - 1];
        }
        else
        {
            return notUsedQueue.Dequeue();
        }
    }

    public void Release(T obj)
    {
        // Later Get calls hand released objects back in the order they were released.
        notUsedQueue.Enqueue(obj);
    }
}
