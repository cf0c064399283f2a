// Stands in for the Unity player (the host program): starts the game, runs its frames and takes the user's commands.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Server;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public class PlayerOptions
    {
        public string Data = "playerdata";
        public string Lang = "en";
        public string Server;
        public string Country;
        public TextWriter Log;
    }

    // Commands, one a line: wait S, screen, tap Type.Method [text], drag LETTERS, key escape, pause, resume, quit,
    // prefs KEY, window N (the user takes N hints in the lock-screen window). Run returns what the command prints,
    // followed by the exceptions the engine logged meanwhile.
    public partial class GamePlayer
    {
        const int FramesPerSecond = 45;
        // Frames run after an input so that what it started (a coin flight, a pop-up closing) shows.
        const float SettleSeconds = 2f;
        LocalServer server;
        int exceptionsSeen;

        public bool Running { get; private set; }

        public string Start(PlayerOptions options)
        {
            // The game's HTTP callbacks read their answers blocking a pool thread each; with the pool's
            // default minimum (one thread a core) they would queue behind each other for seconds.
            ThreadPool.SetMinThreads(16, 16);
            StaticState.Reset();
            EngineHost.Log = options.Log ?? Console.Out;
            EngineHost.Reset(AppContext.BaseDirectory, Path.GetFullPath(options.Data));
            com.words.course.wordgame.MainActivity.DeviceLanguage = options.Lang;
            string url = options.Server;
            if (url == null)
            {
                server = new LocalServer();
                if (options.Country != null)
                    server.Country = options.Country;
                url = server.Url;
            }
            ServerRedirect.PointAt(url);
            exceptionsSeen = 0;
            Running = true;
            StartScene.Build();
            for (int i = 0; i < 30 * FramesPerSecond && !Launched(); i++)
                Frame();
            Frames(SettleSeconds);
            return Exceptions();
        }

        // The launcher is gone once it opened the first screen; a pop-up it opened instead keeps it.
        static bool Launched()
        {
            return Luancher.instance == null || (UIManager.Instance != null && UIManager.Instance.anyPopupActive());
        }

        public string Run(string command)
        {
            string[] words = command.Trim().Split(new[] { ' ' }, 2);
            string arg = words.Length > 1 ? words[1].Trim() : "";
            string output = "";
            switch (words[0])
            {
                case "":
                    break;
                case "wait":
                    Frames(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case "screen":
                    output = Screen();
                    break;
                case "tap":
                    output = Tap(arg);
                    Frames(SettleSeconds);
                    break;
                case "drag":
                    output = Drag(arg);
                    Frames(SettleSeconds);
                    break;
                case "key":
                    if (arg != "escape")
                        return "key: only escape\n";
                    EngineHost.SetKey(KeyCode.Escape, true);
                    Frame();
                    EngineHost.SetKey(KeyCode.Escape, false);
                    Frames(SettleSeconds);
                    break;
                case "pause":
                    EngineHost.SendApplicationPause(true);
                    break;
                case "resume":
                    EngineHost.SendApplicationPause(false);
                    Frames(SettleSeconds);
                    break;
                case "quit":
                    Quit();
                    break;
                case "prefs":
                    output = Prefs(arg);
                    break;
                case "window":
                    com.calrilio.window.UnlockScreenReceiver.TakeHints(int.Parse(arg));
                    break;
                default:
                    output = "unknown command: " + words[0] + "\n";
                    break;
            }
            return output + Exceptions();
        }

        void Quit()
        {
            EngineHost.Quit();
            Running = false;
            // Answers still on their way land before the server goes.
            Thread.Sleep(100);
            if (server != null)
                server.Stop();
        }

        // One frame; the short sleep lets answers of the local server arrive during waits.
        static void Frame()
        {
            EngineHost.Step();
            Thread.Sleep(1);
        }

        static void Frames(float seconds)
        {
            for (int i = 0; i < (int)(seconds * FramesPerSecond); i++)
                Frame();
        }

        string Exceptions()
        {
            StringBuilder sb = new StringBuilder();
            for (; exceptionsSeen < EngineHost.Exceptions.Count; exceptionsSeen++)
            {
                Exception e = EngineHost.Exceptions[exceptionsSeen];
                StackFrame frame = new StackTrace(e).GetFrame(0);
                string at = frame != null && frame.GetMethod() != null ? " (at " + frame.GetMethod().DeclaringType.Name + "." + frame.GetMethod().Name + ")" : "";
                sb.AppendLine("exception: " + e.GetType().Name + ": " + e.Message + at);
            }
            return sb.ToString();
        }

        static string Prefs(string key)
        {
            if (!PlayerPrefs.HasKey(key))
                return key + ": (none)\n";
            string text = PlayerPrefs.GetString(key, null);
            float number = PlayerPrefs.GetFloat(key, float.NaN);
            return key + ": " + (text ?? (float.IsNaN(number) ? PlayerPrefs.GetInt(key).ToString() : number.ToString(System.Globalization.CultureInfo.InvariantCulture))) + "\n";
        }

        // The open screens, then per screen (or other root object) its shown texts by path and its buttons.
        static string Screen()
        {
            List<string> order = new List<string>();
            Dictionary<string, List<string>> texts = new Dictionary<string, List<string>>(), buttons = new Dictionary<string, List<string>>();
            List<string> open = new List<string>();
            foreach (GameObject root in EngineHost.Roots())
                Walk(root.transform, null, null, order, texts, buttons, open);
            StringBuilder sb = new StringBuilder("screens: " + string.Join(", ", open) + "\n");
            foreach (string group in order)
            {
                foreach (string line in texts[group])
                    sb.AppendLine(line);
                if (group == "PlayUI")
                    sb.Append(Board());
                if (buttons[group].Count > 0)
                    sb.AppendLine(string.Join(" ", buttons[group]));
            }
            return sb.ToString();
        }

        static void Walk(Transform t, string path, string group, List<string> order, Dictionary<string, List<string>> texts, Dictionary<string, List<string>> buttons, List<string> open)
        {
            // Board() shows the grid and the pan letters.
            if (!t.gameObject.activeSelf || t.GetComponent<LineWord>() != null || t.GetComponent<Cell>() != null || t.GetComponent<LetterText>() != null || OutOfView(t))
                return;
            string name = t.name.Replace("(Clone)", "");
            path = path == null ? name : path + "/" + name;
            BaseUI screen = InScreen(t.parent) ? null : t.GetComponent<BaseUI>();
            if (screen != null)
            {
                path = name;
                open.Add(name);
            }
            if (group == null || screen != null)
            {
                group = path;
                order.Add(group);
                texts[group] = new List<string>();
                buttons[group] = new List<string>();
            }
            Text text = t.GetComponent<Text>();
            if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
                texts[group].Add(path + ": " + text.text.Replace("\n", " / "));
            // An animated image by the name of the frame it shows.
            if (t.GetComponent<SpriteFrame>() != null && t.GetComponent<Image>().sprite != null)
                texts[group].Add(path + ": <" + t.GetComponent<Image>().sprite.name + ">");
            Button button = t.GetComponent<Button>();
            if (Pressable(button))
                foreach (string handler in Handlers(button))
                    buttons[group].Add("[tap " + handler + "]");
            for (int i = 0; i < t.childCount; i++)
                Walk(t.GetChild(i), path, group, order, texts, buttons, open);
        }

        // A part of a screen (a stage card) is no screen of its own.
        static bool InScreen(Transform t)
        {
            for (; t != null; t = t.parent)
                if (t.GetComponent<BaseUI>() != null)
                    return true;
            return false;
        }

        // What a scroll view's content holds shows only inside the view, as its mask draws it.
        static bool OutOfView(Transform t)
        {
            ScrollRect view = t.parent != null && t.parent.parent != null ? t.parent.parent.GetComponent<ScrollRect>() : null;
            if (view == null || view.content != t.parent)
                return false;
            Vector2 size = ((RectTransform)view.transform).sizeDelta;
            Vector3 at = view.content.localPosition + t.localPosition;
            return Mathf.Abs(at.x) >= size.x / 2 || Mathf.Abs(at.y) >= size.y / 2;
        }

        static bool Pressable(Button button)
        {
            return button != null && button.enabled && button.interactable && button.gameObject.activeInHierarchy;
        }

        // Type.Method of each listener: the script's type, or the type that wrote the lambda.
        static IEnumerable<string> Handlers(Button button)
        {
            for (int i = 0; i < button.onClick.GetPersistentEventCount(); i++)
            {
                UnityEngine.Object target = button.onClick.GetPersistentTarget(i);
                yield return (target != null ? target.GetType().Name : "?") + "." + button.onClick.GetPersistentMethodName(i);
            }
        }

        // Presses the first pressable button wired to the handler; with text, the one whose own part of the
        // screen (the largest ancestor holding no other such button) shows that text.
        static string Tap(string arg)
        {
            string[] words = arg.Split(new[] { ' ' }, 2);
            string handler = words[0];
            List<Button> found = new List<Button>();
            foreach (GameObject root in EngineHost.Roots())
                foreach (Button b in root.GetComponentsInChildren<Button>())
                    if (Pressable(b) && Handlers(b).Contains(handler))
                        found.Add(b);
            if (words.Length > 1)
                found = found.FindAll(b => Shows(Item(b, found), words[1]));
            if (found.Count == 0)
                return "tap: no button for " + arg + "\n";
            try
            {
                found[0].onClick.Invoke();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
                EngineHost.Exceptions.Add(e);
            }
            return "";
        }

        static Transform Item(Button button, List<Button> all)
        {
            Transform item = button.transform;
            while (item.parent != null && item.parent.GetComponentsInChildren<Button>().Count(all.Contains) == 1)
                item = item.parent;
            return item;
        }

        static bool Shows(Transform item, string text)
        {
            return item.GetComponentsInChildren<Text>().Any(t => t.text == text);
        }

        // Points the game's hosts at the server: the game's own requests go out unchanged.
        class ServerRedirect : IWebRequestCreate
        {
            static string target;

            public static void PointAt(string url)
            {
                if (target == null)
                    foreach (string prefix in new[] { "http://geoip.example", "http://stats.example", "https://service.example" })
                        WebRequest.RegisterPrefix(prefix, new ServerRedirect());
                target = url.TrimEnd('/');
            }

            public WebRequest Create(Uri uri)
            {
                return WebRequest.CreateHttp(target + uri.PathAndQuery);
            }
        }
    }
}
