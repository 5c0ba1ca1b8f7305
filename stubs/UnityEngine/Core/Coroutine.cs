// Part of the stand-in for the Unity engine: the handle of a running coroutine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    // A running coroutine; yield it to wait for it, or pass it to StopCoroutine.
    public sealed class Coroutine
    {
        // What the coroutine waits for before its next step.
        internal enum Wait { Frame, Seconds, EndOfFrame, Other }

        internal MonoBehaviour behaviour;
        internal IEnumerator routine;
        internal string method;
        internal Wait wait;
        internal int yieldFrame;
        internal double until;
        internal bool done;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();

        internal Coroutine()
        {
        }
    }
}
