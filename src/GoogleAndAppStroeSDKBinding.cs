/*
 * Holds one shared static string-to-string dictionary named for prices, and has no other members.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoogleAndAppStroeSDKBinding
{
    public static Dictionary<string, string> PriceDic = new Dictionary<string, string>();

    public GoogleAndAppStroeSDKBinding()
    {
    }
}
