// Stands in for the Java class com.words.course.wordgame.MainActivity: device language and billing that never completes a purchase.
using UnityEngine;

namespace com.words.course.wordgame
{
    public class MainActivity
    {
        public const string BillingListener = "GoogleZendatoIABEventLisener";

        public static string DeviceLanguage = "en";

        public static void Reset()
        {
            DeviceLanguage = "en";
        }

        public string getCurrLanguage()
        {
            return DeviceLanguage;
        }

        public void Init(string key, string productIds)
        {
            Debug.Log("[Billing] init " + productIds);
            com.unity3d.player.UnityPlayer.UnitySendMessage(BillingListener, "onQueryInventoryFinished", "#");
        }

        public void iabPurchase(string sku, string extra)
        {
            Debug.Log("[Billing] purchase " + sku + " not completed");
        }

        public void consume(string orderId)
        {
            Debug.Log("[Billing] consume " + orderId);
        }
    }
}
