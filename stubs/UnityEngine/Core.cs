// Stand-in for UnityEngine.Time, Input, KeyCode, Application, RuntimePlatform, SystemInfo, Debug and Random (Unity engine), written from the game's calls.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    // Simulated time: every frame lasts 1/45 s, from 0. While the app is paused no frames run, but real time
    // goes on.
    public static class Time
    {
        const double FrameSeconds = 1.0 / 45;
        static int frames;
        static double fixedClock;
        static double pausedSeconds;

        public static int frameCount
        {
            get { return frames; }
        }

        public static float deltaTime
        {
            // Always 1/45 s, whatever Application.targetFrameRate is set to, and there is no time
            // scale.
            get { return (float)FrameSeconds; }
        }

        public static float time
        {
            get { return (float)(frames * FrameSeconds); }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)(frames * FrameSeconds + pausedSeconds); }
        }

        public static float fixedTime
        {
            get { return (float)fixedClock; }
        }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Reset()
        {
            frames = 0;
            fixedClock = 0;
            pausedSeconds = 0;
            fixedDeltaTime = 0.02f;
        }

        internal static void Advance()
        {
            frames++;
        }

        internal static void AdvancePaused()
        {
            pausedSeconds += FrameSeconds;
        }

        internal static bool NextFixedStep()
        {
            if (fixedDeltaTime <= 0 || fixedClock + fixedDeltaTime > frames * FrameSeconds + 1e-6)
                return false;
            fixedClock += fixedDeltaTime;
            return true;
        }
    }

    // The host sets the state; a frame sees it from its start, and down/up are the edges since the previous frame.
    public static class Input
    {
        static bool mouseSet, mouseNow, mouseBefore;
        static Vector3 positionSet, positionNow;
        static HashSet<KeyCode> keysSet = new HashSet<KeyCode>(), keysNow = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();

        public static Vector3 mousePosition
        {
            get { return positionNow; }
        }

        /// <summary>
        /// Only button 0 can ever read as pressed; Unity also tracks the other buttons.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseNow;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseNow && !mouseBefore;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysNow.Contains(key) && !keysBefore.Contains(key);
        }

        internal static void SetMouse(bool pressed, Vector3 position)
        {
            mouseSet = pressed;
            positionSet = position;
        }

        internal static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed)
                keysSet.Add(key);
            else
                keysSet.Remove(key);
        }

        internal static void Advance()
        {
            mouseBefore = mouseNow;
            mouseNow = mouseSet;
            positionNow = positionSet;
            keysBefore = keysNow;
            keysNow = new HashSet<KeyCode>(keysSet);
        }

        internal static void Reset()
        {
            mouseSet = mouseNow = mouseBefore = false;
            positionSet = positionNow = Vector3.zero;
            keysSet.Clear();
            keysNow.Clear();
            keysBefore.Clear();
        }
    }

    /// <summary>
    /// Only two of Unity's key codes, with Unity's numbers.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            get { return EngineHost.Platform; }
        }

        public static string dataPath
        {
            get { return EngineHost.dataPath; }
        }

        public static string persistentDataPath
        {
            get { return EngineHost.persistentDataPath; }
        }

        public static string streamingAssetsPath
        {
            get { return dataPath + "/StreamingAssets"; }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static string productName
        {
            // Fixed values, where Unity reads these from the player settings.
            get { return "Word Game"; }
        }

        public static string version
        {
            get { return "1.0"; }
        }

        public static string identifier
        {
            get { return "com.words.course.wordgame"; }
        }

        /// <summary>
        /// Only writes the URL to the log; nothing is opened.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Write("OpenURL " + url);
        }
    }

    public static class SystemInfo
    {
        internal static string deviceId;

        public static string deviceModel
        {
            // A fixed name, whatever the device.
            get { return "Android Phone"; }
        }

        // Made once and kept in <persistentDataPath>/device_id.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (deviceId != null)
                    return deviceId;
                string path = Path.Combine(Application.persistentDataPath, "device_id");
                if (File.Exists(path))
                    deviceId = File.ReadAllText(path).Trim();
                if (string.IsNullOrEmpty(deviceId))
                {
                    deviceId = Guid.NewGuid().ToString("N");
                    File.WriteAllText(path, deviceId);
                }
                return deviceId;
            }
        }
    }

    public static class Debug
    {
        static readonly object sync = new object();

        public static void Log(object message)
        {
            Write(message == null ? "Null" : message.ToString());
        }

        public static void LogError(object message)
        {
            Write("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Write("Exception: " + exception);
        }

        internal static void Write(string line)
        {
            lock (sync)
                EngineHost.Log.WriteLine(line);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return min >= max ? min : random.Next(min, max);
        }

        /// <summary>
        /// NextDouble is below 1, so max itself is never returned, while Unity's float Range can
        /// return it.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }

        public static float value
        {
            get { return (float)random.NextDouble(); }
        }
    }
}
