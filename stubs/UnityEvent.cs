// Stand-in for the Unity engine's UnityEvent and UnityAction (UnityEngine.Events), written for this project's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    // Serializable, so a cloned object gets its own copy of the listeners (as the inspector's
    // listeners are copied with a prefab).
    [Serializable]
    public class UnityEvent
    {
        private List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            listeners.Remove(call);
        }

        // Calls the listeners in the order they were added; a listener added or removed during the
        // call takes effect from the next one.
        public void Invoke()
        {
            foreach (UnityAction listener in listeners.ToArray())
                listener();
        }
    }
}
