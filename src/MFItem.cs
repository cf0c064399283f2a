/*
 * Shows or hides one child object and keeps IsFinish in step with it: Show sets both on and Reset
 * sets both off.
 */
using UnityEngine;

public class MFItem : MonoBehaviour {
    public GameObject item;

    /// <summary>
    /// qianzhui和houzhui公用的完成标志
    /// </summary>
    public bool IsFinish = false;

	public void Show () {
        item.SetActive (true);
        IsFinish = true;
    }

    public void Reset()
    {
        item.SetActive(false);
        IsFinish = false;
    }
}
