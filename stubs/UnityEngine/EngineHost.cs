// Stand-in for the Unity player loop (Unity engine), written from the game's calls: the host's handle on the simulated
// engine. Reset starts it over on a data folder; Step runs one frame (Start before a component's first frame, FixedUpdate
// at fixedDeltaTime, Update, coroutines on simulated time, LateUpdate; an exception is logged and the frame goes on);
// prefabs, input, the app's pause and quit come from the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        internal static string dataPath, persistentDataPath;
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Queue<Action> mainThread = new Queue<Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool paused;

        public static RuntimePlatform Platform { get; set; } = RuntimePlatform.Android;
        public static List<Exception> Exceptions { get; } = new List<Exception>();
        public static TextWriter Log { get; set; } = Console.Out;

        public static void Reset(string dataPath, string persistentDataPath)
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                    c.destroyed = true;
            }
            foreach (Coroutine co in coroutines)
                co.done = true;
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            prefabs.Clear();
            lock (mainThread)
                mainThread.Clear();
            Exceptions.Clear();
            paused = false;
            Platform = RuntimePlatform.Android;
            Time.Reset();
            Input.Reset();
            EngineHost.dataPath = dataPath;
            EngineHost.persistentDataPath = persistentDataPath;
            Directory.CreateDirectory(persistentDataPath);
            SystemInfo.deviceId = null;
            PlayerPrefs.Load();
        }

        // While paused, as on Android, the player runs no frames; only real time passes.
        public static void Step()
        {
            if (paused)
            {
                Time.AdvancePaused();
                return;
            }
            FlushDestroys();
            Action[] actions;
            lock (mainThread)
            {
                actions = mainThread.ToArray();
                mainThread.Clear();
            }
            foreach (Action action in actions)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Report(e);
                }
            }
            Time.Advance();
            Input.Advance();
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.onEnabled && !b.started)
                {
                    b.started = true;
                    Message(b, "Start");
                }
            }
            while (Time.NextFixedStep())
                Phase("FixedUpdate");
            Phase("Update");
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && co.frame < Time.frameCount && Ready(co))
                    Resume(co);
            coroutines.RemoveAll(co => co.done);
            Phase("LateUpdate");
            FlushDestroys();
        }

        public static GameObject CreatePrefab(string name, params Type[] components)
        {
            return new GameObject(name, true, components);
        }

        public static void RegisterPrefab(string path, Object asset)
        {
            prefabs[path] = asset;
        }

        public static void RunOnMainThread(Action action)
        {
            lock (mainThread)
                mainThread.Enqueue(action);
        }

        public static void SetMouse(bool pressed, Vector3 position)
        {
            Input.SetMouse(pressed, position);
        }

        public static void SetKey(KeyCode key, bool pressed)
        {
            Input.SetKey(key, pressed);
        }

        public static void SendApplicationPause(bool paused)
        {
            EngineHost.paused = paused;
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.awoken && b.gameObject.Live)
                    Message(b, "OnApplicationPause", paused);
            if (paused)
                PlayerPrefs.Save();
        }

        public static void Quit()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.awoken && b.gameObject.Live)
                    Message(b, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        public static List<GameObject> Roots()
        {
            return objects.FindAll(go => ReferenceEquals(go.transform.parent, null) && !go.template);
        }

        static void Phase(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.onEnabled && b.started && !b.destroyed)
                    Message(b, message);
        }

        internal static void Refresh(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null)
                    b.UpdateState();
            }
            foreach (Transform child in go.transform.children.ToArray())
                Refresh(child.gameObject);
        }

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            string key = type.AssemblyQualifiedName + "|" + name + "|" + argCount;
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
                return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argCount)
                    {
                        found = m;
                        break;
                    }
            return methods[key] = found;
        }

        internal static void Message(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), name, args.Length);
            if (m != null)
                Invoke(b, m, args);
        }

        internal static void Invoke(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try
            {
                IEnumerator routine = m.Invoke(b, args) as IEnumerator;
                if (routine != null)
                    b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        internal static void Report(Exception e)
        {
            Debug.LogException(e);
            Exceptions.Add(e);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.Live)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, root = routine };
            co.stack.Push(routine);
            coroutines.Add(co);
            Resume(co);
            return co;
        }

        static bool Ready(Coroutine co)
        {
            if (co.wait is WaitForSeconds)
                return Time.time >= co.resumeAt - 0.0001f;
            AsyncOperation op = co.wait as AsyncOperation;
            if (op != null)
                return op.isDone;
            Coroutine other = co.wait as Coroutine;
            // Every other yielded value, such as null, WaitForEndOfFrame or WaitForFixedUpdate,
            // resumes here in the next frame's pass after Update. Unity resumes WaitForFixedUpdate
            // after FixedUpdate and WaitForEndOfFrame at the end of the frame.
            return other == null || other.done;
        }

        // Runs the coroutine to its next yield; a yielded IEnumerator runs nested, at once.
        // Coroutines waiting on one that ends go on in the same frame.
        static void Resume(Coroutine co)
        {
            RunToYield(co);
            if (co.done)
                foreach (Coroutine waiting in coroutines.ToArray())
                    if (waiting.wait == co && !waiting.done && waiting.frame < Time.frameCount)
                        Resume(waiting);
        }

        static void RunToYield(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    co.done = true;
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    co.done = co.stack.Count == 0;
                    continue;
                }
                IEnumerator nested = top.Current as IEnumerator;
                if (nested != null)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.wait = top.Current;
                co.frame = Time.frameCount;
                WaitForSeconds w = co.wait as WaitForSeconds;
                if (w != null)
                    co.resumeAt = Time.time + w.seconds;
                return;
            }
        }

        internal static void DestroyLater(Object o)
        {
            if (!ReferenceEquals(o, null) && !pendingDestroy.Contains(o))
                pendingDestroy.Add(o);
        }

        static void FlushDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in list)
                    DestroyNow(o);
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed)
                return;
            GameObject go = o as GameObject;
            Component c = o as Component;
            if (go != null)
            {
                foreach (Component comp in go.components.ToArray())
                    EndComponent(comp);
                foreach (Transform child in go.transform.children.ToArray())
                    DestroyNow(child.gameObject);
                Transform parent = go.transform.parent;
                if (!ReferenceEquals(parent, null))
                    parent.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (c != null)
            {
                // Destroying a Transform does nothing here and logs nothing, whereas Unity refuses
                // it with an error in the log.
                if (c is Transform)
                    return;
                EndComponent(c);
                c.gameObject.components.Remove(c);
            }
            else
            {
                o.destroyed = true;
            }
        }

        static void EndComponent(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                if (b.onEnabled)
                {
                    b.onEnabled = false;
                    Message(b, "OnDisable");
                }
                b.StopAllCoroutines();
                if (b.awoken)
                    Message(b, "OnDestroy");
                behaviours.Remove(b);
            }
            c.destroyed = true;
        }
    }
}
