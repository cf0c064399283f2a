// Stand-in for UnityEngine.Events (Unity engine), written from the game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    // Listeners added with AddListener are what the GetPersistent* calls report, so a host can find a button's handler.
    [Serializable]
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> calls = new List<Delegate>();

        public int GetPersistentEventCount()
        {
            return calls.Count;
        }

        public Object GetPersistentTarget(int index)
        {
            return calls[index].Target as Object;
        }

        public string GetPersistentMethodName(int index)
        {
            return calls[index].Method.Name;
        }

        // For Instantiate: listeners on objects inside the copied hierarchy move to their copies.
        internal UnityEventBase CopyWith(Dictionary<Object, Object> map)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (Delegate d in calls)
            {
                Object target = d.Target as Object;
                Object mapped;
                if (!ReferenceEquals(target, null) && map.TryGetValue(target, out mapped))
                    copy.calls.Add(Delegate.CreateDelegate(d.GetType(), mapped, d.Method));
                else
                    copy.calls.Add(d);
            }
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            foreach (Delegate d in calls.ToArray())
                ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in calls.ToArray())
                ((UnityAction<T0>)d)(arg0);
        }
    }
}
