// Part of the stand-in for the Unity engine: the listener list shared by all UnityEvents.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    // Runtime listeners, called in the order added over a snapshot; they are never serialized.
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] private readonly List<Delegate> listeners = new List<Delegate>();

        internal void Add(Delegate call) => listeners.Add(call);

        // Removes the first listener equal to the call (same method and target), not the same reference.
        internal void Remove(Delegate call)
        {
            int i = listeners.FindIndex(d => d.Equals(call));
            if (i >= 0)
            {
                listeners.RemoveAt(i);
            }
        }

        internal IEnumerable<T> Snapshot<T>() where T : Delegate => listeners.ConvertAll(d => (T)d);

        public void RemoveAllListeners() => listeners.Clear();
    }
}
