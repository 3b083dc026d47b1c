// Stand-in for the Unity engine's player loop (UnityEngine): the scene's objects, the life-cycle messages, frames and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public int frame;
        }

        internal static int generation;
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<(float due, Action action)> later = new List<(float, Action)>();
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingLevel;
        internal static string loadedLevelName = "";

        private static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static void Reset()
        {
            generation++;
            roots.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            later.Clear();
            scenes.Clear();
            pendingLevel = null;
            loadedLevelName = "";
        }

        // ---- hierarchy ----

        // The object and its descendants, depth-first in sibling order.
        internal static List<GameObject> Tree(GameObject go)
        {
            List<GameObject> list = new List<GameObject>();
            AddTree(go.transform, list);
            return list;
        }

        private static void AddTree(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform child in t.children) AddTree(child, list);
        }

        // Every live scene object (inactive too): roots in order, each depth-first.
        internal static List<GameObject> SceneObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in roots.ToArray())
                foreach (GameObject go in Tree(root))
                    if (go.Alive) list.Add(go);
            return list;
        }

        private static List<Behaviour> ActiveBehaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Behaviour && c.Alive) list.Add((Behaviour)c);
            return list;
        }

        // ---- messages ----

        // The most-derived method of that name, any access level; paramCount -1 takes 0 or 1 parameters.
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int n = m.GetParameters().Length;
                    if (m.Name == name && !m.IsAbstract && !m.ContainsGenericParameters && (paramCount < 0 ? n <= 1 : n == paramCount))
                    {
                        found = m;
                        break;
                    }
                }
            }
            methods[key] = found;
            return found;
        }

        // Runs the action; an exception is printed and the frame goes on, as in the engine.
        internal static void Run(Action action)
        {
            try { action(); }
            catch (Exception ex) { EngineHost.Log("error: " + ex); }
        }

        internal static void Call(object target, MethodInfo method, object[] args)
        {
            Run(() => method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null));
        }

        /// <summary>
        /// The method's return value is dropped. A Start declared as IEnumerator therefore only
        /// creates its enumerator here, and its body never runs, while Unity runs such a Start as a
        /// coroutine.
        /// </summary>
        internal static void Send(object target, string message)
        {
            MethodInfo m = FindMethod(target.GetType(), message, 0);
            if (m != null) Call(target, m, null);
        }

        // ---- life cycle ----

        // Awake once, then OnEnable when enabled and still active.
        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b)) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && b.Alive && b.gameObject.activeInHierarchy) Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            if (b.live) return;
            b.live = true;
            Send(b, "OnEnable");
        }

        internal static void Disable(Behaviour b)
        {
            if (!b.live) return;
            b.live = false;
            Send(b, "OnDisable");
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now && !wasActive) Activate(go);
            else if (!now && wasActive) Deactivate(go);
        }

        // Awake and OnEnable component by component, in hierarchy order.
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c.Alive && ReferenceEquals(c.gameObject, go) && go.activeInHierarchy) Wake(c);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        // OnDisable, and the coroutines stop, for the object and its children that were active.
        private static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour) Disable((Behaviour)c);
                if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == owner) co.done = true;
        }

        // ---- destruction ----

        // Fake-null at once; OnDisable and OnDestroy at the end of the frame.
        internal static void Destroy(Object obj)
        {
            // Destroying a Transform is ignored here without a message, whereas Unity logs an
            // error that the Transform component can't be destroyed.
            if (!obj || obj is Transform) return;
            if (obj is GameObject) MarkDestroyed((GameObject)obj);
            else obj.destroyed = true;
            if (obj is GameObject || obj is Component) destroyQueue.Add(obj);
        }

        private static void MarkDestroyed(GameObject go)
        {
            foreach (GameObject g in Tree(go))
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
        }

        private static void Finish(Object obj)
        {
            if (!(obj is GameObject go))
            {
                Component c = (Component)obj;
                if (c.gameObject.components.Remove(c)) EndLife(c);
                return;
            }
            Transform t = go.transform;
            if ((object)t.parentT != null) { if (!t.parentT.children.Remove(t)) return; }
            else if (!roots.Remove(go)) return;
            foreach (GameObject g in Tree(go))
                foreach (Component c in g.components.ToArray()) EndLife(c);
        }

        private static void EndLife(Component c)
        {
            if (c.ended) return;
            c.ended = c.destroyed = true;
            if (!(c is Behaviour b)) return;
            Disable(b);
            if (b is MonoBehaviour)
            {
                StopCoroutines((MonoBehaviour)b);
                invokes.RemoveAll(i => i.owner == b);
            }
            if (b.awoken) Send(b, "OnDestroy");
        }

        private static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object obj in batch) Finish(obj);
            }
        }

        // ---- scenes ----

        // Destroys every root not kept with DontDestroyOnLoad, then runs the scene's builder.
        private static void LoadLevel(string name)
        {
            List<GameObject> doomed = roots.FindAll(go => !go.dontDestroyOnLoad);
            foreach (GameObject go in doomed) MarkDestroyed(go);
            foreach (GameObject go in doomed) Finish(go);
            loadedLevelName = name;
            // An unregistered name throws a KeyNotFoundException out of Frame after the old roots
            // are already gone. Unity instead logs an error that the scene couldn't be loaded.
            scenes[name]();
        }

        // ---- the frame ----

        internal static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            Input.NextFrame();

            Action[] actions = later.Where(l => l.due <= Time.time).Select(l => l.action).ToArray();
            later.RemoveAll(l => l.due <= Time.time);
            foreach (Action a in actions) Run(a);

            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadLevel(level);
            }

            // Start before the first Update, also for what a Start brings to life.
            for (bool any = true; any; )
            {
                any = false;
                foreach (Behaviour b in ActiveBehaviours())
                {
                    if (b.started || !b.awoken || !b.isActiveAndEnabled) continue;
                    b.started = any = true;
                    Send(b, "Start");
                }
            }

            SendToStarted("Update");

            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.owner.Alive) co.done = true;
                else if (co.Ready) co.Step();
            }
            coroutines.RemoveAll(co => co.done);

            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.due > Time.time || inv.frame >= Time.frameCount || !invokes.Remove(inv) || !inv.owner.Alive) continue;
                MethodInfo m = FindMethod(inv.owner.GetType(), inv.method, 0);
                if (m != null) Call(inv.owner, m, null);
                else Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
            }

            SendToStarted("LateUpdate");
            EndOfFrame();
        }

        private static void SendToStarted(string message)
        {
            foreach (Behaviour b in ActiveBehaviours())
                if (b.started && b.isActiveAndEnabled) Send(b, message);
        }
    }
}
