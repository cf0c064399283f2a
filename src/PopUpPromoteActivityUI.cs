/*
 * Shows a one-off promotion bought through the in-app purchase manager, in one of two layouts.
 * Init loads the activity info: an ad-removal product gets the ad layout, and any other product
 * gets the coin-deal layout with a discount and an original price. Prices start as "$" plus the
 * configured value. When PriceDic has the product, the store's localized string replaces them, and
 * GetOriPrice rebuilds the original price from that string. Buy records the product in
 * PopUpShopUI.Buy_ProductID, which Hide clears.
 */
using UnityEngine;
using UnityEngine.UI;
using JetBrains.Annotations;
using System.Globalization;
using System.Text.RegularExpressions;

public class PopUpPromoteActivityUI : BaseUI
{
    public Text CoinsNumText;
    public Text CurrPriceText;
    public Text OriginalPriceText;
    public Text CoinsDisText;
    public Animation PlayAniCoin;

    public Text AddCoinsNumText;
    public Text AdsPriceText;
    public Animation PlayAniAd;

    public GameObject CoinsObj;
    public GameObject AdsObj;
    ProductActivityInfo ActivityInfo;
    Animation PlayAni;
    #region override
    public override void Show()
    {
        Init();
        base.Show();
    }
    public override void Hide()
    {
        // Cleared on each hide, which ends the purchase record set by the buy button.
        PopUpShopUI.Buy_ProductID = string.Empty;
        if (PlayAni != null)
        {
            // PlayAni is the layout animation picked in Init, and its scale is reset for the next
            // Show.
            PlayAni.transform.localScale = Vector3.one;
        }
        base.Hide();
    }
    #endregion

    #region OnPressEvent

    

    public void OnPressBuyBtnEvent()
    {
        Sound.instance.PlayButton(Sound.Button.Default);

        LogHelper.LogKeyValueDic(LogHelper.EVENT_BUY, LogHelper.EVENT_BUY, LogHelper.BUY_PROMOTE_CLICK);

        var temp = LogHelper.PROMOTION_CLICK + PlayerPrefs.GetString(PromotionsManager.Pref_LogPromotionSource);

        LogHelper.LogKeyValueDic(LogHelper.EVENT_PROMOTION, LogHelper.EVENT_PROMOTION, temp);

        if (ActivityInfo != null)
        {
            PopUpShopUI.Buy_ProductID = ActivityInfo.ProductID;
            GoogleZendatoIABManager.Instance.purchase(ActivityInfo.ProductID, string.Empty);
        }
    }

    public void OnPressCloseEvent()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        Hide();
    }
    #endregion

    private void Init()
    {
        ActivityInfo = JsonManager.Instance.getActivityProductInfo();
        if (ActivityInfo.ProductID == PromotionsManager.Instance.ActivityIDRemoveAD)
        {
            AdsObj.SetActive(true);
            CoinsObj.SetActive(false);
            PlayAni = PlayAniAd;
            AddCoinsNumText.text = ActivityInfo.ActivityCoinsNum.ToString();
            AdsPriceText.text =  "$" + ActivityInfo.Price;
            foreach (var item in GoogleAndAppStroeSDKBinding.PriceDic)
            {
                if (item.Key == ActivityInfo.ProductID)
                {
                    AdsPriceText.text = item.Value;
                }
            }
        }
        else
        {
            AdsObj.SetActive(false);
            CoinsObj.SetActive(true);
            PlayAni = PlayAniCoin;
            CoinsNumText.text = ActivityInfo.ActivityCoinsNum.ToString();
            CurrPriceText.text = "$" + ActivityInfo.Price;
            // Shows the share taken off the price: an ActivityDis of 0.4 gives "60%".
            CoinsDisText.text = ((1-ActivityInfo.ActivityDis)*100) + "%";
            OriginalPriceText.text = "$" + ActivityInfo.PriceOri;
            foreach (var item in GoogleAndAppStroeSDKBinding.PriceDic)
            {
                if (item.Key == ActivityInfo.ProductID)
                {
                    CurrPriceText.text = item.Value;
                    OriginalPriceText.text = GetOriPrice(item.Value, ActivityInfo.ActivityDis);
                }
            }
        }
    }

    /// <summary>
    /// Divides the price found inside a store string by the discount factor and keeps the text
    /// around it. For example, "1,99 €" with dis 0.5 gives an empty prefix, money "1,99" and rest "
    /// €". The comma is read as the decimal mark, and 1.99 / 0.5 = 3.98, so the result is "3,98 €".
    /// </summary>
    public static string GetOriPrice(string str, float dis)
    {
        // Clamps a zero or negative factor to 0.001 so the division stays finite.
        if (dis < 0.00000001f)
        {
            dis = 0.001f;
        }
        if (string.IsNullOrEmpty(str))
        {
            return string.Empty;
        }
        int index = 0;
        // Everything before the first digit, such as a currency sign, becomes the prefix.
        for (int i = 0; i < str.Length; i++)
        {
            if (Regex.IsMatch(str[i].ToString(), @"^\d+$"))
            {
                index = i;
                break;
            }
        }
        string prefix = str.Substring(0, index);
        string mainText = str.Substring(index);
        index = 0;
        for (int i = 0; i < mainText.Length; i++)
        {
            // Takes digits, dots and commas.
            if (Regex.IsMatch(mainText[i].ToString(), @"^(\d+|\.|,)$"))
            {
                index = i;
            }
            else
            {
                break;
            }
        }
        string money = string.Empty;
        string restStr = string.Empty;
        // index held the last matching position, so adding one makes it the length of the number.
        index++;
        if (index >= mainText.Length)
        {
            money = mainText;
        }
        else
        {
            money = mainText.Substring(0, index);
            restStr = mainText.Substring(index);
        }
        float num = 0;
        // The last dot or comma is the decimal mark, unless three digits follow it, as in "1,299"
        // or "1.299", where it groups thousands. The result keeps the store's decimal mark.
        int mark = money.LastIndexOfAny(new[] { '.', ',' });
        bool grouping = mark >= 0 && money.Length - mark - 1 == 3;
        string point = mark < 0 || (grouping ? money[mark] == ',' : money[mark] == '.') ? "." : ",";
        NumberFormatInfo format = new NumberFormatInfo { NumberDecimalSeparator = point, NumberGroupSeparator = point == "." ? "," : "." };
        // On a failed parse num is 0, so the result shows 0.00 between the prefix and the rest.
        if (float.TryParse(money, NumberStyles.Number, format, out num))
        {
            num = num / dis;
        }
        return prefix + (num).ToString("F2", format) + restStr;
    }
}
