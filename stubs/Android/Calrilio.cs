// Stands in for the Java classes com.calrilio.notification.AndroidNotificator and com.calrilio.window.UnlockScreenReceiver: schedules are kept and printed.
using System.Collections.Generic;
using UnityEngine;

namespace com.calrilio.notification
{
    public class AndroidNotificator
    {
        public class Notification
        {
            public int Id;
            public string Title;
            public string Content;
            public int DelaySeconds;
        }

        public static List<Notification> Scheduled = new List<Notification>();

        public static void Reset()
        {
            Scheduled.Clear();
        }

        public static void ShowNotification(int id, string productName, string title, string content, int delaySeconds, bool dailyLoop)
        {
            Scheduled.RemoveAll(n => n.Id == id);
            Scheduled.Add(new Notification { Id = id, Title = title, Content = content, DelaySeconds = delaySeconds });
            Debug.Log("[Notify] " + id + " in " + delaySeconds + "s" + (dailyLoop ? " daily" : "") + ": " + title + " / " + content);
        }

        public static void ClearNotification(int id)
        {
            Scheduled.RemoveAll(n => n.Id == id);
        }

        public static bool PackageInstalled(string packageName)
        {
            return false;
        }
    }
}

namespace com.calrilio.window
{
    public class UnlockScreenReceiver
    {
        public class WindowTip
        {
            public string Word;
            public int Seconds;
            public int Hints;
        }

        public static List<WindowTip> Scheduled = new List<WindowTip>();
        public static int Hints;
        public static bool Enabled;

        public static void Reset()
        {
            Scheduled.Clear();
            Hints = 0;
            Enabled = false;
        }

        // One window is due at a time: a new schedule replaces the one before.
        public static void ShowWindowNotification(string word, int sec, int hints)
        {
            Scheduled.Clear();
            Scheduled.Add(new WindowTip { Word = word, Seconds = sec, Hints = hints });
            Debug.Log("[Window] " + word + " in " + sec + "s, " + hints + " hints");
        }

        // The user takes hints in the lock-screen window: they are counted until the game asks for them, and
        // their coins are sent to the game as an AddHint message (delivered once the game runs again).
        public static void TakeHints(int hints)
        {
            Hints += hints;
            Debug.Log("[Window] took " + hints + " hints");
            com.unity3d.player.UnityPlayer.UnitySendMessage("AndroidNotificationListener", "AddHint", hints.ToString());
        }

        // The window's daily cap is the Java side's; nothing here counts the windows shown.
        public static void SaveMaxTimes(int times)
        {
        }

        public static int GetHintsAndResetIt()
        {
            int ret = Hints;
            Hints = 0;
            return ret;
        }

        public static void SetEnable(bool enable)
        {
            Enabled = enable;
        }

        public static bool GetEnable()
        {
            return Enabled;
        }
    }
}

