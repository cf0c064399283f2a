/*
 * Asks the Android main activity, through a Java bridge, for its current language.
 */
using UnityEngine;


public class LanguageBinding
{
    public static string GetCurrentLanguage()
    {
        AndroidJavaObject jo = new AndroidJavaObject("com.words.course.wordgame.MainActivity");
        return jo.Call<string>("getCurrLanguage");
    }

}
