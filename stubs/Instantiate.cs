// Stand-in for the Unity engine's Object.Instantiate (UnityEngine): the deep clone with references remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

        // Clones a GameObject's whole tree with its components; references into the original point at the clones.
        internal static Object Instantiate(Object original)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            // Only a GameObject can be cloned here, and a Component passed in fails this cast;
            // Unity clones that component's whole GameObject and returns the copy of the
            // component.
            GameObject source = (GameObject)original;
            List<GameObject> tree = Engine.Tree(source);
            foreach (GameObject go in tree)
            {
                if (!go.Alive) continue;
                Shell(go, map);
                foreach (Component c in go.components)
                    if (c.Alive) Shell(c, map);
            }
            foreach (object obj in new List<object>(map.Keys)) CopyFields(obj, map[obj], map);

            GameObject clone = (GameObject)map[source];
            foreach (GameObject go in Engine.Tree(clone))
            {
                go.generation = Engine.generation;
                go.dontDestroyOnLoad = go.prefab = false;
                go.components.RemoveAll(c => !ReferenceEquals(c.gameObject, go));
                go.transform.children.RemoveAll(t => !ReferenceEquals(t.parentT, go.transform));
                foreach (Component c in go.components)
                {
                    c.generation = Engine.generation;
                    if (c is Behaviour b) b.awoken = b.started = b.live = false;
                }
            }
            clone.transform.parentT = null;
            Engine.roots.Add(clone);
            if (clone.activeInHierarchy) Engine.Activate(clone);
            return clone;
        }

        private static object Shell(object obj, Dictionary<object, object> map)
        {
            object copy = RuntimeHelpers.GetUninitializedObject(obj.GetType());
            map[obj] = copy;
            return copy;
        }

        private static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] found;
            if (fields.TryGetValue(type, out found)) return found;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null; t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            return fields[type] = list.ToArray();
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            // Every instance field is copied, including private fields that Unity would not
            // serialize, onto a shell whose constructor never ran; Unity's Instantiate copies only
            // serialized fields.
            foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), map));
        }

        // Objects inside the tree become their clones; arrays, lists and [Serializable] classes are
        // copied with the same remapping; anything else is shared.
        private static object Copy(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            object done;
            if (map.TryGetValue(value, out done)) return done;
            if (value is Object) return value;
            // A listener on an object inside the tree calls the clone, as the engine's persistent calls do.
            Delegate d = value as Delegate;
            if (d != null && d.Target != null && map.TryGetValue(d.Target, out done))
                return Delegate.CreateDelegate(d.GetType(), done, d.Method);
            Type type = value.GetType();
            if (value is Array)
            {
                Array from = (Array)value;
                Array to = Array.CreateInstance(type.GetElementType(), from.Length);
                map[value] = to;
                for (int i = 0; i < from.Length; i++) to.SetValue(Copy(from.GetValue(i), map), i);
                return to;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList to = (IList)Activator.CreateInstance(type);
                map[value] = to;
                foreach (object item in (IList)value) to.Add(Copy(item, map));
                return to;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(value is Delegate) && type.Assembly != typeof(object).Assembly)
            {
                object to = Shell(value, map);
                CopyFields(value, to, map);
                return to;
            }
            return value;
        }
    }
}
