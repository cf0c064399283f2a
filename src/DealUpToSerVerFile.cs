/*
 * Checks the level data bundled as the Resources text asset Json/UpToServer and compares it with a
 * second copy. init parses the asset into level strings, runs each one through
 * DictionaryManager.DealDictionaryString, and logs the first problem it finds in each level.
 * dealDiff loads UpToServer and UpToServer2, points DictionaryManager at them and logs entries of
 * the second list that are missing from the first. Results appear only as Debug.Log output.
 */
using System.Collections.Generic;
using UnityEngine;

public class DealUpToSerVerFile
{
    private static DealUpToSerVerFile _instance;
    public List<string> UseDictionaryList = new List<string>();
    private string JsonPath = "Json/";
    public DealUpToSerVerFile()
    {
    }
    public static DealUpToSerVerFile Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DealUpToSerVerFile();
            }
            return _instance;
        }
    }
    public void init()
    {
        // Replace turns each \" into ", so an escaped JSON array stored as text parses as a plain
        // array of strings.
        string all = ((TextAsset)Resources.Load(JsonPath + "UpToServer")).text;
        string s = all.Replace("\\\"", "\"");
        Debug.Log(s);
        UseDictionaryList = JsonManager.Instance.getJsonArray<string>(s);
        Debug.Log(UseDictionaryList.Count);
        for (int i = 0; i < UseDictionaryList.Count; i++)
        {
            // Checks stop at the first rule a level fails. A level with w 1 logs _w error, and its
            // h is never checked.
            GameLevel levelConfigData = DictionaryManager.Instance.DealDictionaryString(UseDictionaryList[i], false);
            if (levelConfigData.word == null || levelConfigData.word == string.Empty)
            {
                Debug.Log("i:" + i + "_word==null");
            }
            else if (levelConfigData.w == 0 || levelConfigData.w == 1)
            {
                Debug.Log("i:" + i + "_w error");
            }
            else if (levelConfigData.h == 0 || levelConfigData.h == 1)
            {
                Debug.Log("i:" + i + "_h error");
            }
            else if (levelConfigData.h - levelConfigData.w > 2 || levelConfigData.w - levelConfigData.h > 2)
            {
                Debug.Log("i:" + i + "_wh error");
            }
            else if (levelConfigData.answers == null || levelConfigData.answers == string.Empty)
            {
                Debug.Log("i:" + i + "_answers error");
            }
            else if (levelConfigData.wordsList == null || levelConfigData.wordsList.Count == 0)
            {
                Debug.Log("i:" + i + "_wordsList error");
            }
            else
            {
                // Counts words by d from 0 to 3. A d outside that range is logged and is not
                // counted.
                int[] directionCounts = new int[4];
                for (int j = 0; j < levelConfigData.wordsList.Count; j++)
                {
                    if (levelConfigData.wordsList[j].word == null || levelConfigData.wordsList[j].word == string.Empty)
                    {
                        Debug.Log("i:" + i + "_j:" + j + "_word error");
                    }
                    else if (levelConfigData.wordsList[j].d < 0 || levelConfigData.wordsList[j].d >= 4)
                    {
                        Debug.Log("i:" + i + "_j:" + j + "_xyd error");
                    }
                    if (levelConfigData.wordsList[j].d >= 0 && levelConfigData.wordsList[j].d < 4)
                    {
                        directionCounts[levelConfigData.wordsList[j].d]++;
                    }
                }
                // First flags levels whose words all use d 0 and 2, or all use d 1 and 3. Then it
                // flags levels with two or more words using d 2 or 3.
                if (directionCounts[0] + directionCounts[2] == levelConfigData.wordsList.Count || directionCounts[1] + directionCounts[3] == levelConfigData.wordsList.Count)
                {
                    Debug.Log("i:" + i + "_一个方向 error");
                }
                else if (directionCounts[2] + directionCounts[3] >= 2)
                {
                    Debug.Log("i:" + i + "_特殊词超过两个");
                }
                else if (levelConfigData.HaveMarkWord != 0 && levelConfigData.HaveMarkWord != 2)
                {
                    Debug.Log("i:" + i + "_HaveMarkWord error");
                }
            }
        }
        Debug.Log("check over");
    }
    public void dealDiff()
    {
        string all1 = ((TextAsset)Resources.Load(JsonPath + "UpToServer")).text;
        string all2 = ((TextAsset)Resources.Load(JsonPath + "UpToServer2")).text;
        string s1 = all1.Replace("\\\"", "\"");
        string s2 = all2.Replace("\\\"", "\"");
        List<string> beforeList = JsonManager.Instance.getJsonArray<string>(s1);
        List<string> afterList = JsonManager.Instance.getJsonArray<string>(s2);
        if (s1 != null)
        {
            DictionaryManager.Instance.UseDictionaryList = afterList;
            DictionaryManager.Instance.AllDictionary[0].AllData = s1;
            DictionaryManager.Instance.AllDictionary[0].DictionaryList = UseDictionaryList;
        }
        DictionaryManager.Instance.GetLevel();
        DictionaryManager.Instance.UseDictionaryList = afterList;
        FindDiffInTwoDictionary(beforeList, afterList);
    }
    /// <summary>
    /// Logs each duplicate in beforeList as the value followed by 0000, and the index of each
    /// afterlist entry missing from beforeList. If either list is null or empty, nothing is logged.
    /// </summary>
    public void FindDiffInTwoDictionary(List<string> beforeList, List<string> afterlist)
    {
        if (beforeList == null || afterlist == null || beforeList.Count == 0 || afterlist.Count == 0)
        {
            return;
        }
        Dictionary<string, string> dictionaryMap = new Dictionary<string, string>();

        for (int i = 0; i < beforeList.Count; i++)
        {

            if (!dictionaryMap.ContainsKey(beforeList[i]))
            {
                dictionaryMap.Add(beforeList[i], "");
            }
            else
            {
                Debug.Log(beforeList[i] + "0000");
            }

        }
        for (int i = 0; i < afterlist.Count; i++)
        {
            if (!dictionaryMap.ContainsKey(afterlist[i]))
            {
                Debug.Log(i + "afterlist");
            }
        }
    }

}
