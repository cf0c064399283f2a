/*
 * Emptiness checks for strings and lists, plus an alpha setter for UI graphics.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class ExtensionMethods
{
    public static bool IsNullOrEmpty(this string str)
    {
        return string.IsNullOrEmpty(str);
    }

    public static bool IsNullOrEmptyOrWhiteSpace(this string str)
    {
        return string.IsNullOrWhiteSpace(str);
    }

    /// <summary>
    /// A null list counts as empty, so callers need no separate null check.
    /// </summary>
    public static bool IsNullOrEmpty<T>(this List<T> list)
    {
        return list == null || list.Count == 0;
    }

    public static void SetColorAlpha(this Graphic graphic, float alpha)
    {
        // Color is a struct, so this copy is changed and then assigned back.
        Color color = graphic.color;
        color.a = alpha;
        graphic.color = color;
    }
}
