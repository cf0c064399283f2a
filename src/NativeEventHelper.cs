/*
 * MonoBehaviour whose private string handlers log reward-ad events. The Facebook, AdMob and Unity
 * close-shop handlers and the Unity hint handler forward the string to LogHelper.LogFabricEvent.
 * Each uses the ad-reward event with its own source constant. The Facebook and AdMob hint handlers
 * only write a debug line, and Start and Update are empty.
 */
using GoogleMobileAds.Api;
using UnityEngine;
public class NativeEventHelper : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void logFBRewardHintEvent(string str)
    {
        Debug.Log("logFBRewardHintEvent");
    }

    // for Fabric Answer Tracking
    private void logFBRewardCloseShopEvent(string str)
    {
        LogHelper.LogFabricEvent(LogHelper.EVENT_AD_REWARD, LogHelper.FB_REWARD_SHOP, str);
        Debug.Log("logFBRewardCloseShopEvent");
    }

    private void logAdmobRewardHintEvent(string str)
    {
        Debug.Log("logAdmobRewardHintEvent");
    }

    // for Fabric Answer Tracking
    private void logAdmobRewardCloseShopEvent(string str)
    {
        LogHelper.LogFabricEvent(LogHelper.EVENT_AD_REWARD, LogHelper.ADMOB_REWARD_SHOP, str);
        Debug.Log("logAdmobRewardCloseShopEvent");
    }

    // for Fabric Answer Tracking
    private void logUnityRewardHintEvent(string str)
    {
        LogHelper.LogFabricEvent(LogHelper.EVENT_AD_REWARD, LogHelper.UNITY_REWARD_HINT, str);
        Debug.Log("logUnityRewardHintEvent");
    }

    private void logUnityRewardCloseShopEvent(string str)
    {
        LogHelper.LogFabricEvent(LogHelper.EVENT_AD_REWARD, LogHelper.UNITY_REWARD_SHOP, str);
        Debug.Log("logUnityRewardCloseShopEvent");
    }



}
