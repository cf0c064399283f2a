/*
 * Spins the loading icon 5 degrees about z every frame while shown.
 */
using UnityEngine;

public class PopUpLoadingUI : BaseUI
{

    public GameObject LoadObj;
    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    private void Update()
    {
        LoadObj.transform.Rotate(0,0,5);
    }
}
