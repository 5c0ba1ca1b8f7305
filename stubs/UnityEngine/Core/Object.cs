// Part of the stand-in for the Unity engine: the base of every engine object.
using System;

namespace UnityEngine
{
    // Base of engine objects. A destroyed object compares equal to null.
    public class Object
    {
        private static int lastId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] private readonly int instanceId = ++lastId;
        [NonSerialized] internal string objectName = "";

        public string name
        {
            get => GetName();
            set => SetName(value);
        }

        internal virtual string GetName() => objectName;
        internal virtual void SetName(string value) => objectName = value ?? "";

        private static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static implicit operator bool(Object exists) => Alive(exists);
        public static bool operator ==(Object x, Object y) => Alive(x) ? ReferenceEquals(x, y) : !Alive(y);
        public static bool operator !=(Object x, Object y) => !(x == y);
        public override bool Equals(object other) => other == null ? !Alive(this) : ReferenceEquals(this, other);
        public override int GetHashCode() => instanceId;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null, false);
        public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, false);
        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) => Cloner.Instantiate(original, parent, worldPositionStays);

        // Destroys at the end of the frame (after t seconds when given).
        public static void Destroy(Object obj, float t = 0f) => Scene.Destroy(obj, t);
        public static void DestroyObject(Object obj) => Scene.Destroy(obj, 0f);

        // No scenes are ever loaded, so nothing to do.
        public static void DontDestroyOnLoad(Object target)
        {
        }

        // The first active live scene object of that type, or null.
        public static Object FindObjectOfType(Type type) => Scene.FindObjectOfType(type);
    }
}
