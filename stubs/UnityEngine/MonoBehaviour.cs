// Stand-in for UnityEngine.Component, Behaviour, MonoBehaviour, Coroutine and WaitForSeconds (Unity engine), written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return go.GetComponent(type);
        }

        public T GetComponentInChildren<T>()
        {
            return go.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return go.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                MonoBehaviour b = this as MonoBehaviour;
                if (b != null)
                    b.UpdateState();
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineHost.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.done = true;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in EngineHost.coroutines)
                if (ReferenceEquals(co.owner, this) && co.root == routine)
                    co.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in EngineHost.coroutines)
                if (ReferenceEquals(co.owner, this))
                    co.done = true;
        }

        // Brings Awake/OnEnable/OnDisable in line with whether the object is live and the script enabled.
        internal void UpdateState()
        {
            if (destroyed)
                return;
            if (!awoken && go.Live)
            {
                awoken = true;
                EngineHost.Message(this, "Awake");
            }
            bool live = go.Live;
            bool on = live && enabled && !destroyed;
            if (on && !onEnabled)
            {
                onEnabled = true;
                EngineHost.Message(this, "OnEnable");
            }
            else if (!on && onEnabled)
            {
                onEnabled = false;
                EngineHost.Message(this, "OnDisable");
            }
            if (!live)
                StopAllCoroutines();
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal float resumeAt;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
