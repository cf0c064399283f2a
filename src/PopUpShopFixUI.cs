/*
 * Grants coins from a repaired purchase. Init reads the amount from UIManager and colors it in the
 * localized title and description. Claiming plays the coin effect, clears the fix flag, reports a
 * finished purchase, marks the player as paid, closes the fix request and hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpShopFixUI : BaseUI
{
    [HideInInspector]
    public static int CoinsFixNum = 500;

    public Text TitleText;
    public Text DescText;

    #region override
    public override void Show()
    {
        Init();
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    #endregion

    #region PrviteMethod
    private void Init()
    {
        // The field is static, but each Show overwrites it with the pending amount.
        CoinsFixNum = UIManager.Instance.NeedFixShopCoinsNum;

        string desc = LocalizedLanguage.Instance.GetLocalStr("shop_fix_desc", "Here is {0} coins you have bought. The problem of purchase has been fixed. We wish you a happy game!");
        string coloredCoins = string.Format("<color=#ce3702>{0}</color>", CoinsFixNum.ToString());
        string coloredPlusCoins = string.Format("<color=#ce3702>+{0}</color>", CoinsFixNum.ToString());
        TitleText.text = coloredPlusCoins;
        DescText.text = string.Format(desc, coloredCoins);
    }
    #endregion

    #region OnPressEvent
    public void OnPresClaimBtn()
    {
        UIManager.Instance.CoinsScript().PlayGetCoinsEct(CoinsFixNum);
        UIManager.Instance.IsNeedFixShop = false;
        PromotionsManager.Instance.OnPurchaseFinish(string.Empty);
        AdsManager.setPaidPlayer();
        ShopFixHelper.Instance.FinshFixRequest();
        Hide();
    }
    #endregion
}
