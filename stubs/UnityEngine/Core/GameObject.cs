// Part of the stand-in for the Unity engine: the scene object that holds components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // A named object with a RectTransform and components, active or not.
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>
        /// Every object gets a RectTransform here; in Unity only UI objects do, the rest have a
        /// plain Transform.
        /// </summary>
        internal readonly RectTransform rectTransform = new RectTransform();
        internal bool live;
        internal bool active = true;

        public GameObject(string name) : this(name, true)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        // live: a scene object that ticks; otherwise a dormant asset or a clone being built.
        internal GameObject(string name, bool live)
        {
            objectName = name ?? "";
            rectTransform.owner = this;
            components.Add(rectTransform);
            if (live)
            {
                Scene.Register(this);
            }
        }

        public Transform transform => rectTransform;
        public GameObject gameObject => this;
        public bool activeSelf => active;

        public bool activeInHierarchy
        {
            get
            {
                Transform t = rectTransform;
                while (t != null && t.owner.active)
                {
                    t = t.parentT;
                }
                return t == null;
            }
        }

        // Runs Awake/OnEnable or OnDisable down the hierarchy as that changes it.
        public void SetActive(bool value)
        {
            active = value;
            Scene.ActiveChanged(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return rectTransform;
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.owner = this;
            Serial.FillDefaults(c, componentType, 0);
            components.Add(c);
            Scene.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            results.AddRange(components.OfType<T>());
        }

        // As in Unity, the object itself is searched even when inactive.
        public T GetComponentInChildren<T>(bool includeInactive = false) => components.OfType<T>().Concat(GetComponentsInChildren<T>(includeInactive)).FirstOrDefault();

        // Self first, then depth-first in child order; inactive objects skipped unless asked.
        public T[] GetComponentsInChildren<T>(bool includeInactive) => includeInactive || activeInHierarchy
            ? Below(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray() : new T[0];

        private IEnumerable<GameObject> Below(bool includeInactive) =>
            new[] { this }.Concat(rectTransform.children.Where(c => includeInactive || c.owner.active).SelectMany(c => c.owner.Below(includeInactive)));

        // Self first, then up the parents.
        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            // Inactive objects are searched too, unlike Unity, which returns components only from
            // active objects by default.
            return found != null || rectTransform.parentT == null ? found : rectTransform.parentT.owner.GetComponentInParent<T>();
        }

        public void SendMessage(string methodName) => Reflect.SendMessage(this, methodName, false, null);
        public void SendMessage(string methodName, object value) => Reflect.SendMessage(this, methodName, true, value);
    }
}
