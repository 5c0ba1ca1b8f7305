// Part of the stand-in for the Unity engine: an event with 1 argument.
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in Snapshot<UnityAction<T0>>())
            {
                call(arg0);
            }
        }
    }
}
