// Stands in for the AppsFlyer Unity plugin (global AppsFlyer class): the id is made once per process, events are printed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AppsFlyer
{
    static string appsFlyerId;

    public static string getAppsFlyerId()
    {
        if (appsFlyerId == null)
            appsFlyerId = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + "-" + new System.Random().Next(100000000, 999999999);
        return appsFlyerId;
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        string values = eventValues == null ? "" : " " + string.Join(",", eventValues.Select(kv => kv.Key + "=" + kv.Value));
        Debug.Log("[AppsFlyer] trackRichEvent " + eventName + values);
    }
}
