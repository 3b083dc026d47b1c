// Stand-in for the Unity engine's GameObject (UnityEngine), written for this project's calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        // The transform is always the first component.
        internal List<Component> components = new List<Component>();
        internal bool dontDestroyOnLoad;
        internal bool prefab;

        // A new scene root with a plain Transform.
        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.roots.Add(this);
        }

        public Transform transform { get; private set; }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public string tag { get; set; } = "Untagged";

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get
            {
                if (!activeSelf) return false;
                Transform parent = transform.parentT;
                return (object)parent != null ? parent.gameObject.activeInHierarchy : !prefab;
            }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            Engine.ActiveChanged(this, was);
        }

        // Sets the flag without any life cycle (for prefabs, which are outside the scene).
        internal void SetActiveSilently(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        // Adds what the type requires first; a RectTransform replaces the plain Transform.
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                Type need = req.m_Type0;
                if (typeof(Component).IsAssignableFrom(need) && GetComponent(need) == null)
                    AddComponent(need);
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform))
                {
                    RectTransform rect = new RectTransform();
                    rect.gameObject = this;
                    transform.ReplaceWith(rect);
                    components[0] = rect;
                    transform = rect;
                }
                return transform;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (activeInHierarchy) Engine.Wake(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is Transform) transform = (Transform)c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && c.Alive) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T && c.Alive) found.Add((T)(object)c);
            return found.ToArray();
        }

        // Active objects only, this one first, then depth-first.
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.Tree(this))
                if (go.activeInHierarchy) found.AddRange(go.GetComponents<T>());
            return found.ToArray();
        }

        // Calls the method of that name on every component that has one, whatever its access level;
        // an inactive object gets no messages.
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray())
            {
                if (!c.Alive) continue;
                // Unlike Unity, whose SendMessage by default logs an error when no component has
                // the method, this stub does nothing when no receiver is found.
                MethodInfo m = Engine.FindMethod(c.GetType(), methodName, -1);
                if (m != null) Engine.Call(c, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
            }
        }

        // The first active scene object of that name.
        public static GameObject Find(string name)
        {
            // This stub matches the exact name only, while Unity also reads a name containing '/'
            // as a path through the hierarchy.
            foreach (GameObject go in Engine.SceneObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        /// <summary>
        /// A tag that is not defined just finds no objects in this stub, unlike Unity, which
        /// throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.SceneObjects())
                if (go.tag == tag && go.activeInHierarchy) found.Add(go);
            return found.ToArray();
        }
    }
}
