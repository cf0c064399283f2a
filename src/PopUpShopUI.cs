using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop: the coin products of the player's shop group with their store prices, and the
/// remove-ads item. A product is bought through GoogleZendatoIABManager; the coins come from
/// dealOrder once the store confirms the purchase.
/// </summary>
public class PopUpShopUI : BaseUI
{
    /// <summary>
    /// The product being bought, checked by GoogleZendatoIABManager when the purchase returns.
    /// </summary>
    public static string Buy_ProductID;

    /// <summary>
    /// Whole-dollar prices of the local product ids, for when the shop config has none.
    /// </summary>
    static Dictionary<string, int> localPrices = new Dictionary<string, int>()
    {
        { "a1_coin400", 1 }, { "a1_coin1000", 2 }, { "a1_coin3200", 5 }, { "a1_coin5000", 7 }, { "a1_coin16000", 20 }, { "a1_activity", 3 },
        { "a2_coin240", 1 }, { "a2_coin720", 3 }, { "a2_coin1340", 5 }, { "a2_coin2940", 10 }, { "a2_coin6240", 20 }, { "a2_activity", 3 },
        { "a_removeads", 2 }
    };

    public ShopItem ItemPrefab;
    public Transform ItemParent;
    public GameObject NoAdsObj;
    public Text NoAdsPriceText;

    List<ShopItem> items = new List<ShopItem>();

    #region override
    public override void Show()
    {
        Init();
        PromotionsManager.Instance.OnShopShow();
        base.Show();
    }

    public override void Hide()
    {
        Buy_ProductID = string.Empty;
        base.Hide();
    }
    #endregion

    #region OnPressEvent
    public void OnPressNoAdsBtn()
    {
        Buy(JsonManager.Instance.getNoAdsProductId());
    }

    public void OnPressCloseBtn()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        Hide();
    }
    #endregion

    public void Buy(string productId)
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        LogHelper.LogKeyValueDic(LogHelper.EVENT_BUY, LogHelper.EVENT_BUY, LogHelper.BUY_CLICK);
        Buy_ProductID = productId;
        GoogleZendatoIABManager.Instance.purchase(productId, string.Empty);
    }

    /// <summary>
    /// The group's products of the shop config, else the coin products of the local ids.
    /// </summary>
    private void Init()
    {
        List<string> ids = new List<string>();
        List<string> prices = new List<string>();
        List<ProductItemInfo> products = JsonManager.Instance.getProductItemList();
        if (products != null && products.Count > 0)
        {
            foreach (ProductItemInfo product in products)
            {
                ids.Add(product.ProductID);
                prices.Add("$" + product.Price);
            }
        }
        else
        {
            foreach (string id in JsonManager.Instance.getLocalProductID().Split('|'))
            {
                if (GetCoinsOfID(id) > 0)
                {
                    ids.Add(id);
                    prices.Add("$" + getLocalPrice(id));
                }
            }
        }

        for (int i = 0; i < ids.Count; i++)
        {
            if (i >= items.Count)
            {
                items.Add(Instantiate(ItemPrefab, ItemParent));
            }
            items[i].gameObject.SetActive(true);
            items[i].Init(ids[i], GetReward(ids[i]), GetStorePrice(ids[i], prices[i]));
        }
        for (int i = ids.Count; i < items.Count; i++)
        {
            items[i].gameObject.SetActive(false);
        }

        NoAdsObj.SetActive(JsonManager.Instance.needShowNoAds());
        NoAdsPriceText.text = GetStorePrice(JsonManager.Instance.getNoAdsProductId(), "$" + JsonManager.Instance.getNoAdsPrice());
    }

    private static string GetStorePrice(string productId, string configPrice)
    {
        string price;
        if (GoogleAndAppStroeSDKBinding.PriceDic.TryGetValue(productId, out price))
        {
            return price;
        }
        return configPrice;
    }

    /// <summary>
    /// The coins a product gives: an activity's ActivityCoinsNum, else the amount its id names
    /// (a1_coin400 gives 400); 0 for a product that gives none.
    /// </summary>
    public static int GetReward(string productId)
    {
        if (JsonManager.Instance.mShopConfig != null && JsonManager.Instance.mShopConfig.activitiesA != null)
        {
            ProductActivityInfo info = JsonManager.Instance.mShopConfig.activitiesA.Find(x => x.ProductID == productId);
            if (info != null)
            {
                return info.ActivityCoinsNum;
            }
        }
        return GetCoinsOfID(productId);
    }

    private static int GetCoinsOfID(string productId)
    {
        int coins = 0;
        int index = productId.LastIndexOf("coin");
        if (index >= 0 && int.TryParse(productId.Substring(index + 4), out coins))
        {
            return coins;
        }
        return 0;
    }

    /// <summary>
    /// The whole-dollar price of a local product id; 0 for an unknown id.
    /// </summary>
    public static int getLocalPrice(string productId)
    {
        int price = 0;
        localPrices.TryGetValue(productId, out price);
        return price;
    }
}
