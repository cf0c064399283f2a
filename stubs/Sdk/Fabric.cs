// Stands in for Fabric Answers and Crashlytics (Fabric.Answers.Answers, Fabric.Crashlytics.Crashlytics): calls are printed.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Fabric.Answers
{
    /// <summary>
    /// Both classes only log each call, with attributes as comma-joined key=value pairs.
    /// </summary>
    public class Answers
    {
        public static void LogCustom(string eventName, Dictionary<string, object> customAttributes = null)
        {
            string attrs = customAttributes == null ? "" : " " + string.Join(",", customAttributes.Select(kv => kv.Key + "=" + kv.Value));
            Debug.Log("[Answers] LogCustom " + eventName + attrs);
        }
    }
}

namespace Fabric.Crashlytics
{
    public class Crashlytics
    {
        public static void Log(string message)
        {
            Debug.Log("[Crashlytics] " + message);
        }
    }
}
