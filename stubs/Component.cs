// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour (UnityEngine), written for this project's calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal bool ended; // OnDestroy done

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;
        // Engine state: Awake run, Start run, OnEnable run (and no OnDisable since).
        internal bool awoken, started, live;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (value == m_Enabled) return;
                m_Enabled = value;
                if (value && awoken && gameObject.activeInHierarchy) Engine.Enable(this);
                else if (!value) Engine.Disable(this);
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && Alive && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs the coroutine at once up to its first yield.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }

        // Stops the coroutine that was started with this same enumerator.
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in Engine.coroutines)
                if (co.owner == this && co.root == routine) co.done = true;
        }

        public void StopAllCoroutines() { Engine.StopCoroutines(this); }

        // Calls the method of that name (any access level) after time seconds of game time.
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, frame = Time.frameCount });
        }
    }
}
