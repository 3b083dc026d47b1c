// Stand-in for the Unity engine's coroutines: Coroutine, WaitForSeconds (UnityEngine), written for this project's calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // A running coroutine: a stack of enumerators (a yielded IEnumerator runs nested) and what it waits for.
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal bool done;
        private Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private int waitFrame;
        private float waitUntil;
        private WWW waitWww;
        private Coroutine waitCoroutine;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            stack.Push(routine);
        }

        // Whether it may go on in this frame: never in the frame it yielded, then when its wait is over.
        internal bool Ready
        {
            get
            {
                if (done || Time.frameCount <= waitFrame) return false;
                if (waitWww != null) waitWww.Finish();
                return Time.time >= waitUntil && (waitCoroutine == null || waitCoroutine.done);
            }
        }

        // Runs until the next yield that waits, or to the end.
        internal void Step()
        {
            waitWww = null;
            waitCoroutine = null;
            while (!done)
            {
                if (stack.Count == 0) { done = true; return; }
                IEnumerator e = stack.Peek();
                bool more;
                try
                {
                    more = e.MoveNext();
                }
                catch (Exception ex)
                {
                    EngineHost.Log("error: " + ex);
                    done = true;
                    return;
                }
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                object current = e.Current;
                if (current is IEnumerator) { stack.Push((IEnumerator)current); continue; }
                waitFrame = Time.frameCount;
                waitUntil = current is WaitForSeconds ? Time.time + ((WaitForSeconds)current).seconds : 0;
                waitWww = current as WWW;
                waitCoroutine = current as Coroutine;
                return;
            }
        }
    }
}
