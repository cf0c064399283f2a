// Stands in for the iTween tween plug-in and its iTweenPath (Visual Path Editor): MoveTo/ScaleTo run by a component's Update.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear, easeOutExpo, easeOutBack
    }

    static readonly List<iTween> running = new List<iTween>();

    string type;
    string tweenName;
    float time = 1f;
    float elapsed;
    EaseType easeType = EaseType.easeOutExpo;
    bool loop;
    bool isLocal;
    bool started;
    bool stopped;
    Vector3 from;
    Vector3 to;
    Vector3[] path;
    string oncomplete;
    GameObject oncompletetarget;

    /// <summary>
    /// An odd last argument is dropped here, while iTween logs an error and returns null.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "move");
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "scale");
    }

    public static void StopByName(string name)
    {
        running.RemoveAll(t => t == null);
        foreach (iTween t in running.ToArray())
            if (t.tweenName == name)
                t.Stop();
    }

    /// <summary>
    /// DrawLine and DrawPath draw nothing in this stub, unlike iTween, which draws with Gizmos.
    /// </summary>
    public static void DrawLine(Vector3[] line, Color color)
    {
    }

    public static void DrawPath(Vector3[] path, Color color)
    {
    }

    static void Launch(GameObject target, Hashtable args, string type)
    {
        running.RemoveAll(t => t == null);
        foreach (iTween old in running.ToArray())
            if (old.type == type && old.gameObject == target)
                old.Stop();

        bool isLocal = args.Contains("isLocal") && (bool)args["isLocal"];
        Vector3[] path = type == "move" ? args["path"] as Vector3[] : null;
        object value = args[type == "move" ? "position" : "scale"];
        if (value == null && path == null)
            return;

        iTween tween = target.AddComponent<iTween>();
        tween.type = type;
        tween.isLocal = isLocal;
        tween.path = path;
        Transform targetTransform = value as Transform;
        if (targetTransform != null)
            tween.to = isLocal ? targetTransform.localPosition : targetTransform.position;
        else if (value != null)
            tween.to = (Vector3)value;
        tween.tweenName = args["name"] as string;
        if (args.Contains("time"))
            tween.time = Convert.ToSingle(args["time"]);
        if (args.Contains("easeType"))
            tween.easeType = (EaseType)args["easeType"];
        // Only a loop type of loop repeats; pingPong ends after one pass here, unlike iTween.
        tween.loop = args.Contains("loopType") && args["loopType"].ToString() == "loop";
        tween.oncomplete = args["oncomplete"] as string;
        GameObject completeTarget = args["oncompletetarget"] as GameObject;
        tween.oncompletetarget = completeTarget != null ? completeTarget : target;
        running.Add(tween);
    }

    void Stop()
    {
        stopped = true;
        running.Remove(this);
        Destroy(this);
    }

    void Update()
    {
        if (stopped)
            return;
        if (!started)
        {
            from = Current();
            started = true;
        }
        elapsed += Time.deltaTime;
        float p = time <= 0f ? 1f : Math.Min(elapsed / time, 1f);
        Apply(Ease(p));
        if (p < 1f)
            return;
        if (loop)
        {
            elapsed = 0f;
            return;
        }
        Stop();
        if (!string.IsNullOrEmpty(oncomplete) && oncompletetarget != null)
            oncompletetarget.SendMessage(oncomplete);
    }

    float Ease(float p)
    {
        switch (easeType)
        {
            case EaseType.linear:
                return p;
            case EaseType.easeOutBack:
                p -= 1f;
                return p * p * (2.70158f * p + 1.70158f) + 1f;
            default:
                return p >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * p);
        }
    }

    Vector3 Current()
    {
        if (type == "scale")
            return transform.localScale;
        return isLocal ? transform.localPosition : transform.position;
    }

    void Apply(float e)
    {
        Vector3 v = path != null ? PathPoint(e) : Lerp(from, to, e);
        if (type == "scale")
            transform.localScale = v;
        else if (isLocal)
            transform.localPosition = v;
        else
            transform.position = v;
    }

    /// <summary>
    /// Moves along straight segments, each taking an equal share of the time, unlike iTween, which
    /// follows a curve through the nodes.
    /// </summary>
    Vector3 PathPoint(float e)
    {
        if (path.Length < 2)
            return path.Length == 1 ? path[0] : from;
        float s = Math.Max(0f, Math.Min(e, 1f)) * (path.Length - 1);
        int i = Math.Min((int)s, path.Length - 2);
        return Lerp(path[i], path[i + 1], s - i);
    }

    static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
        return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
    }
}

public class iTweenPath : MonoBehaviour
{
    public static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

    public List<Vector3> nodes = new List<Vector3>();
    public bool pathVisible = true;

    /// <summary>
    /// Nothing here adds to paths, unlike iTweenPath, which registers each component on enable, so
    /// this gives null unless a caller fills it.
    /// </summary>
    public static Vector3[] GetPath(string requestedName)
    {
        iTweenPath path;
        return paths.TryGetValue(requestedName, out path) ? path.nodes.ToArray() : null;
    }
}
