using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One product row of the shop: its coins, its price and its buy button.
/// </summary>
public class ShopItem : MonoBehaviour
{
    public Text CoinsText;
    public Text PriceText;
    public PopUpShopUI Shop;

    string productID;

    public void Init(string productId, int coins, string price)
    {
        productID = productId;
        CoinsText.text = coins.ToString();
        PriceText.text = price;
    }

    public void OnPressBuyBtn()
    {
        Shop.Buy(productID);
    }
}
