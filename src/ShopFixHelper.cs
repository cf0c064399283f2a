using System;
using UnityEngine;

/// <summary>
/// Pending shop fixes from the server's patchlist answer, and their report once claimed.
/// </summary>
public class ShopFixHelper
{
    private static ShopFixHelper instance = null;

    /// <summary>
    /// The type of the pending fix, sent back with its report.
    /// </summary>
    private int fixType = 0;

    public static ShopFixHelper Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ShopFixHelper();
            }
            return instance;
        }
    }

    /// <summary>
    /// A fix with coins becomes pending; the menu shows it at once when it is open with nothing on
    /// it, otherwise the next time it checks.
    /// </summary>
    public void HandleFixInfo(string data)
    {
        FixInfo info = JsonUtility.FromJson<FixInfo>(data);
        if (info == null || info.coins <= 0)
        {
            return;
        }
        fixType = info.type;
        UIManager.Instance.NeedFixShopCoinsNum = info.coins;
        UIManager.Instance.IsNeedFixShop = true;

        if (UIManager.Instance.isPopupActive(UIManager.Instance.MainUIName) && !UIManager.Instance.anyPopupActive())
        {
            UIManager.Instance.CheckNeedFixShop();
        }
    }

    /// <summary>
    /// Reports the claimed fix, so the server does not offer it again.
    /// </summary>
    public void FinshFixRequest()
    {
        CourseHttpRequestHelper.Instance.AsyncGetWithWebRequest(HttpRequestType.SHOP_FIX_FINISH, UIManager.Instance.NeedFixShopCoinsNum, fixType);
    }

    [Serializable]
    private class FixInfo
    {
        public int coins;
        public int type;
    }
}
