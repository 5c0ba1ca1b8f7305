// Part of the stand-in for the Unity engine: the base of everything attached to a GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // A part of a GameObject; its lookups forward to the GameObject.
    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject => owner;
        /// <summary>
        /// Always the RectTransform here; most Unity objects have a plain Transform.
        /// </summary>
        public Transform transform => owner?.rectTransform;

        internal override string GetName() => owner == null ? base.GetName() : owner.name;

        internal override void SetName(string value)
        {
            if (owner == null)
            {
                base.SetName(value);
            }
            else
            {
                owner.name = value;
            }
        }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public void GetComponents<T>(List<T> results) => owner.GetComponents(results);
        public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => owner.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
        public void SendMessage(string methodName) => owner.SendMessage(methodName);
    }
}
