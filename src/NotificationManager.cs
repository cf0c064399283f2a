/*
 * Lazy singleton wrapping two Android Java classes: one for scheduled notifications and package
 * checks, one for an unlock-screen pop-up window. The public enum-based calls cast the
 * notification kind to an int id and forward it, and the Java side also receives the app's product
 * name with each notification. UnlockScreenTips computes its delay to the next 20:00 itself.
 * GetHintsAndResetIt adds the returned hints to a running PlayerPrefs total.
 */
using System;
using UnityEngine;


public class NotificationManager
{
    /// <summary>
    /// Each member's int value, Activity 0 through SignIn 3, is the notification id, so registering
    /// and clearing the same member target the same notification.
    /// </summary>
    public enum NotifiationName
    {
        Activity, Answer, WaitFor, SignIn
    }

    private static NotificationManager instance = null;

    public bool Inited = false;
    AndroidJavaClass androidNotificationClass;
    AndroidJavaClass androidPopUpWindowClass;

    private NotificationManager()
    {
        // Setting Inited here lets the guards in RegisterNotify and ClearNotifys pass as soon as
        // the instance exists. Init sets it again.
        Inited = true;
        androidNotificationClass = new AndroidJavaClass("com.calrilio.notification.AndroidNotificator");
        androidPopUpWindowClass = new AndroidJavaClass("com.calrilio.window.UnlockScreenReceiver");
    }

    public static NotificationManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new NotificationManager();
            }
            return instance;
        }
    }

    public void Init()
    {
        Inited = true;
    }

    /// <summary>
    /// Reports the pop-up window's enabled flag from the Java side, not the notification state.
    /// </summary>
    public bool Opened()
    {
        return GetEnable();
    }

    public void RegisterNotify(NotifiationName id, string pTitle, string pContent, int pDelaySecond, bool pIsDailyLoop)
    {
        RegisterNotify((int)id, pTitle, pContent, pDelaySecond, pIsDailyLoop);
    }

    private void RegisterNotify(int id, string pTitle, string pContent, int pDelaySecond, bool pIsDailyLoop)
    {
        if (!Inited)
        {
            return;
        }
        androidNotificationClass.CallStatic("ShowNotification", id, Application.productName,
            pTitle, pContent, pDelaySecond, pIsDailyLoop);
    }

    public void ClearNotifys(NotifiationName id)
    {
        ClearNotifys((int)id);
    }

    private void ClearNotifys(int id)
    {

        if (!Inited)
        {
            return;
        }
        androidNotificationClass.CallStatic("ClearNotification", id);
    }

    public bool PackageInstalled(string packgeName)
    {
        return androidNotificationClass.CallStatic<bool>("PackageInstalled", packgeName);
    }

    public void UnlockScreenTips(string word, int sec, int hints)
    {
        DateTime now = DateTime.Now;
        // The sec argument is overwritten. Before 20:00 the delay runs to 20:00 today; at 18:30 it
        // is 5400 seconds. Otherwise it is one day from now, 86400 seconds.
        if (DateTime.Now.Hour < 20)
        {
            DateTime dst = new DateTime(now.Year, now.Month, now.Day, 20, 0, 0);
            sec = (int)(dst - now).TotalSeconds;
        }
        else
        {
            DateTime dst = now.AddDays(1);
            sec = (int)(dst - now).TotalSeconds;
        }

        androidPopUpWindowClass.CallStatic("ShowWindowNotification", word, sec, hints);
    }

    public void SaveMaxTimes(int times)
    {
        androidPopUpWindowClass.CallStatic("SaveMaxTimes", times);
    }

    public int GetHintsAndResetIt()
    {
        int ret = androidPopUpWindowClass.CallStatic<int>("GetHintsAndResetIt");
        // The returned count accumulates under the WindowHint key, starting from 0 when the key is
        // absent.
        PlayerPrefs.SetInt("WindowHint", PlayerPrefs.GetInt("WindowHint", 0) + ret);
        return ret;
    }

    public void SetEnable(bool enable)
    {
        androidPopUpWindowClass.CallStatic("SetEnable", enable);
    }

    public bool GetEnable()
    {
        return androidPopUpWindowClass.CallStatic<bool>("GetEnable");
    }
}
