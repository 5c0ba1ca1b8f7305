// Part of the stand-in for the Unity engine: position, scale and the parent/child hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // The hierarchy node of a GameObject. The world position is the sum of the local positions.
    public class Transform : Component
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        // Accumulated Euler angles in degrees; Rotate adds to them.
        public Vector3 localEulerAngles { get; set; }

        public Quaternion localRotation
        {
            get => new Quaternion { eulerAngles = localEulerAngles };
            set => localEulerAngles = value.eulerAngles;
        }

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT == null ? value : value - parentT.position;
        }

        public void Rotate(Vector3 axis, float angle) => localEulerAngles += axis * angle;

        public Transform parent
        {
            get => parentT;
            set => SetParent(value, true);
        }

        public void SetParent(Transform parent) => SetParent(parent, true);

        // Moves under a new parent (a destroyed one counts as none), keeping the world position if asked.
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            for (Transform t = parent; t != null; t = t.parentT)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("Can't parent " + name + " under itself or its child.");
                    return;
                }
            }
            Vector3 world = position;
            parentT?.children.Remove(this);
            parentT = parent == null ? null : parent;
            parentT?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
            Scene.ActiveChanged(owner);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public void SetSiblingIndex(int index)
        {
            if (parentT != null)
            {
                parentT.children.Remove(this);
                parentT.children.Insert(Math.Max(0, Math.Min(index, parentT.children.Count)), this);
            }
        }

        // A direct child by name; "a/b" walks down by names.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t?.children.Find(c => c.name == part);
            }
            return t;
        }
    }
}
