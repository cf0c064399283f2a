using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;



/// <summary>
/// Google zendato IAB event lisener.新的监听系统
/// </summary>
public class GoogleZendatoIABEventLisener : MonoBehaviour  {

	/// <summary>
	/// Ons the query inventory finished.
	/// </summary>
	/// <param name="msg">Message.</param>
	public void onQueryInventoryFinished (string msg) {
        // Marked inited before the message is checked, so even a malformed reply counts as
        // finished.
        GoogleZendatoIABManager.Instance.inited = true ;

        Debug.Log("onQueryInventoryFinished:" + msg);
		// Expected form is the sku list, then '#', then the pending purchase list; without a '#'
		// nothing is replaced.
		String[] strs = msg.Split('#');
		if (strs.Length < 2) {
			return;
		}
        //Receipt
        if (!string.IsNullOrEmpty(strs[1]))
        {
            // Pending purchases are kept for Update, which only deals them once the shop config is
            // loaded.
            purchaseMsg = strs[1];
        }
        GoogleZendatoIABManager.Instance.skuDetailList.Clear();
        // An empty sku section still yields one entry, and that entry gets no sku or price.
        string[] skuDetails = strs[0].Split('|');
        for (int i = 0; i < skuDetails.Length; i++)
        {
            GoogleZendatoIABManager.Instance.skuDetailList.Add(new GoogleZendatoIABSkuDetails(skuDetails[i]));
        }
    }

	string purchaseMsg;

    private void Update()
    {
        if (JsonManager.Instance != null && JsonManager.Instance.mShopConfig !=null && !string.IsNullOrEmpty(purchaseMsg))
        {
            string[] purchaseList = purchaseMsg.Split('|');
            for (int i = 0; i < purchaseList.Length; i++)
            {
                GoogleZendatoIABManager.Instance.dealOrder(new GoogleZendatoIABPurchase(purchaseList[i]));
            }
            // Cleared so the same purchases are not dealt again on the next frame.
            purchaseMsg = null;
        }
    }

    public void LogEvent(string s)
    {
        String[] strs = s.Split('|');
        // Expected form is event name|key|value; any further fields are ignored.
        if (strs.Length < 3)
        {
            return;
        }

        Dictionary<string, object> keyValues = new Dictionary<string, object>();
        keyValues.Add(strs[1], strs[2]);


        Fabric.Answers.Answers.LogCustom(strs[0], keyValues);
    }
	//购买发生后 
	public void onIabPurchaseFinished(string msg) {

        GoogleZendatoIABPurchase info = new GoogleZendatoIABPurchase(msg);
		Debug.Log("onIabPurchaseFinished:"+msg);
		//能发生 onIabPurchaseFinished 的只有通过消费点生成，直接购买生成的订单，这种可以认为是订单完成了。
        GoogleZendatoIABManager.Instance.dealOrder(info);

	}
}

public class GoogleZendatoIABPurchase {
    /// <summary>
    /// The developer payload.
    /// </summary>
    public string developerPayload;
    /// <summary>
    /// The order identifier.
    /// </summary>
    public string orderId;
    /// <summary>
    /// The sku.
    /// </summary>
    public string sku;
    /// <summary>
    /// The signature.
    /// </summary>
    public string signature;
    /// <summary>
    /// The orignal json.
    /// </summary>
    public string orignalJson;
    /// <summary>
    /// The token.
    /// </summary>
    public string token;

    /// <summary>
    /// Initializes a new instance of the <see cref="GoogleZendatoIABPurchase"/> class.
    /// </summary>
    /// <param name="data">Data.</param>
    public GoogleZendatoIABPurchase(string data) {
        String[] strs = data.Split('&');
        // With fewer than six fields every member stays null, and the object is still created and
        // used.
        if (strs.Length < 6) {
            return;
        }
        developerPayload = strs[0];
        orderId = strs[1];
        sku = strs[2];
        signature = strs[3];
        orignalJson = strs[4];
        token = strs[5];
    }

}
/// <summary>
/// Google zendato IABS CU details.
/// </summary>
public class GoogleZendatoIABSkuDetails {
    /// <summary>
    /// The sku.
    /// </summary>
    public string sku;
    /// <summary>
    /// The price.
    /// </summary>
    public string price;

    /// <summary>
    /// Initializes a new instance of the <see cref="GoogleZendatoIABSkuDetails"/> class.
    /// </summary>
    /// <param name="msg">Message.</param>
    public GoogleZendatoIABSkuDetails(string msg)
    {
        int indexSignal = msg.IndexOf("!", StringComparison.Ordinal);
        if (indexSignal >= 0)
        {
            sku = msg.Substring(0, indexSignal);
            price = msg.Substring(indexSignal + 1);
            // The first price seen for a sku is kept; later ones are ignored.
            if (!GoogleAndAppStroeSDKBinding.PriceDic.ContainsKey(sku))
            {
                GoogleAndAppStroeSDKBinding.PriceDic.Add(sku, price);
            }
            return;
        }
    }
}
