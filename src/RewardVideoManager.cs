using UnityEngine;

public class RewardVideoManager
{
    private static RewardVideoManager instance = null;

    public bool isVideoShowing = false;

    public static RewardVideoManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RewardVideoManager();
            }
            return instance;
        }
    }

    public void load(GameObject gameObj, AdsType type)
    {
        throw new System.NotImplementedException("issue 11 Ads");
    }

    public bool isLoaded(AdsType type)
    {
        throw new System.NotImplementedException("issue 11 Ads");
    }

    public void showAd(AdsType type)
    {
        throw new System.NotImplementedException("issue 11 Ads");
    }
}
