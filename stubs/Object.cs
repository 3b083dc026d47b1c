// Stand-in for the Unity engine's Object and ScriptableObject (UnityEngine), written for this project's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string m_Name;
        internal bool destroyed;
        // Objects made before the last EngineHost.Reset count as destroyed.
        internal int generation = Engine.generation;

        public string name
        {
            get { return this is Component c ? c.gameObject.name : m_Name; }
            set { if (this is Component c) c.gameObject.name = value; else m_Name = value; }
        }

        internal bool Alive { get { return !destroyed && generation == Engine.generation; } }

        // Unity's fake null: a destroyed object equals null and converts to false.
        public static implicit operator bool(Object o)
        {
            return (object)o != null && o.Alive;
        }

        public static bool operator ==(Object a, Object b)
        {
            if ((object)a == null) return (object)b == null || !b.Alive;
            if ((object)b == null) return !a.Alive;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return this == other as Object; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object Instantiate(Object original) { return Cloner.Instantiate(original); }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        // Marks the object's root to survive scene loads.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = (GameObject)target;
            while ((object)go.transform.parentT != null) go = go.transform.parentT.gameObject;
            go.dontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        // Components of active scene objects only.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.SceneObjects())
                if (go.activeInHierarchy) found.AddRange(go.GetComponents<T>());
            return found.ToArray();
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T obj = (T)Activator.CreateInstance(typeof(T), true);
            Engine.Send(obj, "Awake");
            Engine.Send(obj, "OnEnable");
            return obj;
        }
    }
}
