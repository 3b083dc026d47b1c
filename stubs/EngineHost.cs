// Stand-in for the Unity editor/player's own side (UnityEngine, not part of the engine's API): what the host program drives.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class EngineHost
    {
        // Every printed line goes here.
        public static Action<string> Log = Console.WriteLine;

        internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static Dictionary<(string, string), Action<object[]>> javaStatics = new Dictionary<(string, string), Action<object[]>>();

        // Forgets everything: objects (no OnDestroy), scenes, prefabs, resources, Java handlers, input,
        // time, screen, platform and the app store's test state; PlayerPrefs are read again from GAME_DATA_DIR.
        public static void Reset()
        {
            Engine.Reset();
            resources.Clear();
            javaStatics.Clear();
            Time.Reset();
            Input.Reset();
            Screen.width = 640;
            Screen.height = 1136;
            Application.platform = RuntimePlatform.LinuxPlayer;
            PlayerPrefs.Load();
            Store.AppStore.Reset();
        }

        public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }

        public static void RegisterResource(string path, Object asset) { resources[path] = asset; }

        // Takes the object out of the scene: no life cycle, not found by Find, kept across scene loads;
        // Instantiate(prefab) gives a live, active clone.
        public static GameObject MakePrefab(GameObject root)
        {
            bool was = root.activeInHierarchy;
            Transform t = root.transform;
            if ((object)t.parentT != null) t.parentT.children.Remove(t);
            else Engine.roots.Remove(root);
            t.parentT = null;
            root.prefab = true;
            root.SetActiveSilently(true);
            Engine.ActiveChanged(root, was);
            return root;
        }

        public static void RegisterJavaStatic(string className, string method, Action<object[]> handler)
        {
            javaStatics[(className, method)] = handler;
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void SetPlatform(RuntimePlatform platform) { Application.platform = platform; }

        // The mouse from now on; a change of the button shows as down/up in the next frame.
        public static void SetMouse(Vector3 position, bool held) { Input.Set(position, held); }

        // One frame: time advances; answers queued with Later run; a pending scene load happens;
        // Start, Update, coroutines and Invokes due, LateUpdate; then the destroyed objects end.
        public static void Frame(float deltaTime) { Engine.Frame(deltaTime); }

        // OnApplicationPause(bool) to every component of the active objects.
        public static void ApplicationPause(bool paused)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    var m = Engine.FindMethod(c.GetType(), "OnApplicationPause", 1);
                    if (c.Alive && m != null && m.GetParameters()[0].ParameterType == typeof(bool))
                        Engine.Call(c, m, new object[] { paused });
                }
            }
        }

        // IPointerEnterHandler.OnPointerEnter on the object's enabled components.
        public static void PointerEnter(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                IPointerEnterHandler handler = c as IPointerEnterHandler;
                if (handler == null || !c.Alive || (c is Behaviour && !((Behaviour)c).isActiveAndEnabled)) continue;
                Engine.Run(() => handler.OnPointerEnter(new PointerEventData()));
            }
        }

        // Every live scene object, inactive ones too: roots in creation order, each depth-first in sibling order.
        public static IEnumerable<GameObject> SceneObjects() { return Engine.SceneObjects(); }

        // Runs the action at the start of the first Frame once that many seconds of game time have passed (for other stand-ins, such as the app store).
        internal static void Later(Action action, float seconds) { Engine.later.Add((Time.time + seconds, action)); }
    }
}
