/*
 * Plain data holder for one country's dictionary text and daily data; the constructor leaves every
 * field null.
 */
using UnityEngine;
using System.Collections.Generic;

public class DictionaryMessage
{
    public string Country;


    public string AllData;
    public string dailyDataStr;

    public List<string> DictionaryList;
    public Dictionary<string, string> dailyDic;

    public DictionaryMessage()
	{

	}
}
