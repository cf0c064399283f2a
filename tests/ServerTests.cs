/*
 * Checks what the game sends out and schedules: the launch requests that set user_id, country and
 * shopDevide and cache the level packs, the statistics rows posted as insertlog, and the
 * notifications and lock-screen word set up on pause. Rows reads the posted rows back from the
 * local server's log, keeping only this device's lines. Delay returns the delay of a scheduled
 * notification by its id. The pause, resume and window commands drive the app's life cycle, and
 * due times are compared with values built from today's date.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using com.calrilio.notification;
using com.calrilio.window;
using Newtonsoft.Json.Linq;
using Player;
using UnityEngine;
using Xunit;

// The launch requests, the statistics rows, the notifications and the app's pause, resume and quit.
public class ServerTests
{
    // The insertlog rows the stats stand-in kept for this device, waiting up to 5 s for them to arrive.
    static List<JObject> Rows(int count)
    {
        // Only lines that carry this device's id are kept, so rows from other devices in the same
        // log are left out.
        string log = Path.Combine(AppContext.BaseDirectory, "ServerData", "log.txt");
        string device = "\"device_id\":\"" + SystemInfo.deviceUniqueIdentifier + "\"";
        List<JObject> rows = new List<JObject>();
        // Polls up to 50 times at 100 ms and stops once count rows are read. On a timeout it
        // returns what it has, so a caller that indexes past the end fails there.
        for (int i = 0; i < 50 && rows.Count < count; i++)
        {
            Thread.Sleep(100);
            rows = File.ReadAllLines(log).Where(l => l.StartsWith("insertlog row=") && l.Contains(device))
                .Select(l => JObject.Parse(l.Substring("insertlog row=".Length))).ToList();
        }
        return rows;
    }

    static DateTime Tomorrow(int hour, int minute)
    {
        // Local midnight tomorrow plus the given time; for example, Tomorrow(12, 0) is noon of the
        // next day.
        return DateTime.Today.AddDays(1).AddHours(hour).AddMinutes(minute);
    }

    static int Delay(NotificationManager.NotifiationName id)
    {
        // Single throws unless exactly one notification with that id is scheduled, so a missing or
        // duplicate one fails the test.
        return AndroidNotificator.Scheduled.Single(n => n.Id == (int)id).DelaySeconds;
    }

    [Fact]
    public void TheServersLevelPackReplacesTheListAndIsPlayedFromItsCacheWithoutTheServer()
    {
        string data = TestGame.NewDataFolder();
        GamePlayer game = TestGame.Start(data);
        string cache = Path.Combine(data, "FileNameEnglish.txt");
        // Waits in half-second steps, up to ten times, for the pack's cache file to be written.
        for (int i = 0; i < 10 && !File.Exists(cache); i++)
            game.Run("wait 0.5");
        Assert.Matches("^user_id: [0-9]+\n$", game.Run("prefs user_id"));
        Assert.Equal("country: United States\n", game.Run("prefs country"));
        Assert.Matches("^shopDevide: [01]\n$", game.Run("prefs shopDevide"));
        // The bundled 15 levels and the server's 3 more.
        Assert.Equal(18, DictionaryManager.Instance.UseDictionaryList.Count);
        // The cache file holds the whole list as a JSON array of strings, in the same order.
        Assert.Equal(DictionaryManager.Instance.UseDictionaryList, JArray.Parse(File.ReadAllText(cache)).Select(x => (string)x));
        Assert.True(File.Exists(Path.Combine(data, "DailyFileNameEnglish.txt")));
        game.Run("quit");

        TestGame.SetPref(data, "CurrLevel22", 15);
        StringWriter log = new StringWriter();
        // No server answers at this address, so the level list has to come from the cached pack.
        game = TestGame.StartOn("http://127.0.0.1:9", data, log);
        Assert.Equal(18, DictionaryManager.Instance.UseDictionaryList.Count);
        // With no shop config to be had, billing starts again on the bundled products.
        Assert.Equal(2, log.ToString().Split('\n').Count(x => x.StartsWith("[Billing] init a1_coin400|")));
        Assert.Contains("pan: ", game.Run("screen"));
        // With CurrLevel22 at 15, the first server level is played; its letters, sorted, are A, C,
        // E, M and R.
        Assert.Equal("ACEMR", new string(GameLevelController.Instance.curGameLevel.word.OrderBy(c => c).ToArray()));
        game.Run("quit");
    }

    [Fact]
    public void PassingALevelPausingAndQuittingPostARowEachAndTheCountersStartAgain()
    {
        GamePlayer game = TestGame.Start(TestGame.NewDataFolderPastFirstWords());
        // With tutorialHint cleared, the hint tap is counted in the row: hint 1, and coins go from
        // 200 to 175.
        TutorialManager.Instance.tutorialHint = 0;
        game.Run("tap PlayUI.OnPressHint");
        game.Run("drag ART");
        game.Run("drag RAT");
        game.Run("drag STAR");
        JObject row = Rows(1).Single();
        // The pass row gives the level as 0, so this first level counts from 0 here.
        Assert.Equal(new object[] { 0, 1, 3, 1, 200, 175 }, new object[] { (int)row["level"], (int)row["hint"], (int)row["word_count"], (int)row["leveltype"], (int)row["coin_left_begin"], (int)row["coin_left_end"] });
        // Once the row is posted the counters start again, and coin_left_begin carries over the
        // last coin_left_end.
        Assert.Equal(new[] { 0, 0, 175 }, new[] { Blog.Instance.hint, Blog.Instance.word_count, Blog.Instance.coin_left_begin });

        game.Run("pause");
        row = Rows(2)[1];
        // Pausing on the next level posts leveltype 4 with quittime 1. Quitting posts leveltype 3
        // with quittime 2.
        Assert.Equal(new[] { 1, 0, 0, 4, 1 }, new[] { (int)row["level"], (int)row["hint"], (int)row["word_count"], (int)row["leveltype"], (int)row["quittime"] });
        game.Run("resume");
        game.Run("quit");
        row = Rows(3)[2];
        Assert.Equal(new[] { 1, 3, 2 }, new[] { (int)row["level"], (int)row["leveltype"], (int)row["quittime"] });
    }

    [Fact]
    public void PauseSchedulesTheRemindersAndHintsTakenOnTheLockScreenCountOnResume()
    {
        GamePlayer game = TestGame.Start(TestGame.NewDataFolder());
        Assert.Empty(AndroidNotificator.Scheduled);
        game.Run("wait 61");
        // After 61 s the lock-screen receiver holds one word, ART, an answer of level 1.
        Assert.Equal("ART", UnlockScreenReceiver.Scheduled.Single().Word);

        game.Run("pause");
        // Pause schedules ids 1, 2 and 3, and the Answer reminder names the same word the receiver
        // holds.
        Assert.Equal(new[] { 1, 2, 3 }, AndroidNotificator.Scheduled.Select(n => n.Id).OrderBy(x => x));
        Assert.Contains("ART", AndroidNotificator.Scheduled.Single(n => n.Id == (int)NotificationManager.NotifiationName.Answer).Content);

        // window 2 gives two hints taken on the lock screen. On resume the coins go from 200 to
        // 250 and the window pop-up is marked as shown.
        game.Run("window 2");
        game.Run("resume");
        Assert.Equal("Coins: 250\n", game.Run("prefs Coins"));
        Assert.Equal("WindowHint: 2\n", game.Run("prefs WindowHint"));
        Assert.Equal("alreadypopupwindow: 1\n", game.Run("prefs alreadypopupwindow"));
        game.Run("quit");
    }

    [Fact]
    public void TheWaitingReminderIsDueAtNextDayNoonAndTheAnswerReminderNeverBeforeEight()
    {
        GamePlayer game = TestGame.Start(TestGame.NewDataFolder());
        // The answer reminder's hours are the larger of notify2CD and notify2CD2 of the ads config.
        foreach (DateTime[] due in new[] { new[] { Tomorrow(3, 30), Tomorrow(8, 30) }, new[] { Tomorrow(14, 30), Tomorrow(14, 30) } })
        {
            DateTime now = DateTime.Now;
            // notify2CD points at the hour under test tomorrow. At 3:30 the answer reminder moves
            // to 8:30; at 14:30 it stays.
            JsonManager.Instance.adsConfigure.notify2CD = (float)(due[0] - now).TotalHours;
            JsonManager.Instance.adsConfigure.notify2CD2 = 0;
            game.Run("pause");
            // The waiting reminder falls in the two seconds before noon tomorrow in both cases.
            Assert.InRange(now.AddSeconds(Delay(NotificationManager.NotifiationName.WaitFor)), Tomorrow(12, 0).AddSeconds(-2), Tomorrow(12, 0));
            Assert.InRange(now.AddSeconds(Delay(NotificationManager.NotifiationName.Answer)), due[1].AddSeconds(-2), due[1].AddSeconds(1));
            game.Run("resume");
        }
        game.Run("quit");
    }
}
