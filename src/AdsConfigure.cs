/*
 * Holds the ads settings as parsed JSON. It has one nested block per placement (game start, free
 * hint pop-up, free hint icon, leaving a game, game result), each with its own cool-down, delay or
 * start level. It also holds source weights, window limits, notification timings and two int
 * lists. Because every class is [Serializable] with public fields, JsonUtility fills each level; a
 * nested class without [Serializable] would be skipped.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Ads config, read by JsonUtility from Json/AdsNewConfigure or the server's getnewconfig answer.
/// Field names are the JSON keys.
/// </summary>
[Serializable]
public class AdsConfigure
{
    public StartGameConfigure startGame;
    public FreeHintPopConfigure freeHintPop;
    public FreeHintIconConfigure freeHintIcon;
    public LeavelGameConfigure leavelGame;
    public GameResultConfigure gameResult;
    /// <summary>
    /// Weights of the AdMob and Facebook sources, stored as plain ints.
    /// </summary>
    public int weightB_AdMob;
    public int weightB_FB;
    public int windowCD;
    public int windowHints;
    public int windowMaxTimes;
    public float notify2CD;
    public float notify2CD2;
    public List<int> extraWordHints;
    public List<int> dailyLoginCoins;

    [Serializable]
    public class StartGameConfigure
    {
        public int cd;
        public float delayTime;
    }

    [Serializable]
    public class FreeHintPopConfigure
    {
        public int startLevel;
        public int cap;
    }

    [Serializable]
    public class FreeHintIconConfigure
    {
        public int startLevel;
        public int cd;
        public int cap;
    }

    [Serializable]
    public class LeavelGameConfigure
    {
        public int cd;
        public float delayTime;
    }

    [Serializable]
    public class GameResultConfigure
    {
        public int startLevel;
        public int cd;
        public float delayTime;
        /// <summary>
        /// Several bands can be listed; this class does not decide which band applies to a level.
        /// </summary>
        public List<AdsCDLevelStruct> cdLevelList;
    }
}
