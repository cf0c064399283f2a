/*
 * Offers a free hint by showing an ad of the CLOSE_SHOP_FREE_HINT type and then closing; on
 * Android the back key also closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpFreeTipUI : BaseUI
{
    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void OnPressReceiveHandler()
    {
        AdsManager.Instance.ShowAd(AdsType.CLOSE_SHOP_FREE_HINT);
        PlayUI playui = UIManager.Instance.DicUI[UIManager.Instance.PlayUIName] as PlayUI; 
        Hide();
    }
    public void OnPressClose()
    {
        Hide();
    }
    public void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnPressClose();
            }
        }
    }

}
