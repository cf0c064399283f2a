/*
 * Shows, hides and jitters a free-hint ad icon depending on whether that ad is loaded. Update has
 * two parts: a short window shortly after ShowAdsIcon that reactivates the icon if it was turned
 * off, and a poll every 3 seconds of AdsManager that shows or hides the icon. Pressing the icon
 * shows the ad and hides the icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeCoins : MonoBehaviour
{
    public Animation AdsAni;

    public static FreeCoins instance;
    private float lastShowAdsIconTime = -1;
    private float showAdsIconDeltaTime = 0.5f;

    void Awake()
    {
        instance = this;
    }
    private float lastTime = -1;
    private float showTime = -1;
    // Update is called once per frame
    void Update()
    {
        // The window is real time between 0.5 and 0.7 seconds after ShowAdsIcon; HideAdsIcon sets
        // the time to -1, which keeps the window shut.
        if (Time.realtimeSinceStartup - lastShowAdsIconTime < showAdsIconDeltaTime + 0.2f && Time.realtimeSinceStartup - lastShowAdsIconTime >= showAdsIconDeltaTime)
        {
            if (AdsAni.gameObject.activeSelf == false)
            {
                AdsAni.gameObject.SetActive(true);
                AdsAni.CrossFade("Show");
            }
        }

        if (AdsManager.Instance != null)
        {
            // -1 marks an unset timer; the first frame with an ads manager starts both timers.
            if (lastTime == -1)
            {
                lastTime = Time.time;
            }
            if (showTime == -1)
            {
                showTime = Time.time;
            }
            // After more than 3 seconds the icon state is checked once, then lastTime is cleared
            // so the next frame starts a new 3-second wait.
            if (Time.time - lastTime > 3)
            {
                if (AdsManager.Instance.isLoaded(AdsType.FREE_HINT_ICON) && !RewardVideoManager.Instance.isVideoShowing)
                {
                    if (!AdsAni.gameObject.activeSelf)
                    {
                        ShowAdsIcon();
                    }
                    // Clearing showTime restarts the 5-second jitter timer on the next frame.
                    if (Time.time - showTime > 5)
                    {
                        showTime = -1;
                        AdsAni.CrossFade("Jitter");
                    }
                }
                else if (AdsAni.gameObject.activeSelf)
                {
                    HideAdsIcon();
                }
                lastTime = -1;
            }
        }
    }

    public void ShowAdsIcon()
    {
        showTime = -1;
        AdsAni.gameObject.SetActive(true);
        AdsAni.CrossFade("Show");
        lastShowAdsIconTime = Time.realtimeSinceStartup;
    }

    public void HideAdsIcon()
    {
        AdsAni.gameObject.SetActive(false);
        lastShowAdsIconTime = -1;
    }

    public void OnPressFreeHitAdsHandler()
    {
        AdsManager.Instance.ShowAd(AdsType.FREE_HINT_ICON);

        AdsAni.gameObject.SetActive(false);
        lastTime = -1;
        Blog.Instance.last_pause_time = Time.time;

        HideAdsIcon();
    }
}
