/*
 * Level data: grid width and height, letters, answers, word lists and daily puzzle positions;
 * validWords always returns an empty string.
 */
using System.Collections.Generic;

using UnityEngine;

public class GameLevel
{
    public int w;
    public int h;
    public string word;
    public string answers;

    public int HaveMarkWord;

    public List<WordStruct> wordsList;
    public List<string> extraWordsList;

    public string validWords
    {
        get
        {
            return string.Empty;
        }
    }

    public bool bDailyPuzzle;
    public string dailyDateStr;

    public List<WordPosition> dailyPosList;
}
