// Part of the stand-in for the Unity engine: Instantiate, a deep copy of a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            // Only GameObjects and Components can be cloned in this stub, whereas Unity's
            // Instantiate also copies other Objects such as ScriptableObjects. A Component is
            // cloned with its whole GameObject, and the matching component of the copy is
            // returned.
            GameObject source = original as GameObject ?? (original as Component)?.owner
                ?? throw new ArgumentException("Only GameObjects and Components can be instantiated here.");
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = Build(source, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, pair.Value.GetType(), map, 0);
                    Serial.FillDefaults(pair.Value, pair.Value.GetType(), 0);
                }
            }
            // Unparented (or keeping world position) the clone sits where the original is in the world.
            if (parent == null || worldPositionStays)
            {
                clone.rectTransform.localPosition = source.rectTransform.position;
            }
            if (parent != null)
            {
                clone.rectTransform.SetParent(parent, worldPositionStays);
            }
            Scene.GoLive(clone);
            return map[original];
        }

        // Creates the objects and blank components of the copy; nothing is live yet.
        private static GameObject Build(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, false) { active = source.active };
            map[source] = go;
            map[source.rectTransform] = go.rectTransform;
            foreach (Component c in source.components.FindAll(c => !(c is Transform)))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.owner = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.rectTransform.children)
            {
                Transform t = Build(child.owner, map).rectTransform;
                t.parentT = go.rectTransform;
                go.rectTransform.children.Add(t);
            }
            return go;
        }

        private static void CopyFields(object source, object target, Type type, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in Serial.Fields(type))
            {
                if (Copy(f.GetValue(source), map, depth, out object v))
                {
                    f.SetValue(target, v);
                }
            }
        }

        // The copied value; false when the field keeps the clone's own initial value.
        private static bool Copy(object value, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = value;
            Type t = value?.GetType();
            if (value is Object obj)
            {
                // Inside the copied hierarchy: the clone's counterpart; outside (assets): the same.
                result = map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            }
            else if (value is UnityEventBase)
            {
                // Every UnityEvent field starts empty in the clone here, persistent listeners
                // included, whereas Unity copies the listeners set in the inspector.
                result = Serial.New(t); // runtime listeners are not serialized
            }
            else if (value is Array source && t.GetArrayRank() == 1)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    copy.SetValue(Copy(source.GetValue(i), map, depth, out object e) ? e : null, i);
                }
                result = copy;
            }
            else if (t != null && Serial.IsList(t))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                {
                    copy.Add(Copy(item, map, depth, out object e) ? e : null);
                }
                result = copy;
            }
            else if (t != null && Serial.IsCustom(t) && (!t.IsValueType || t.Assembly != typeof(Object).Assembly))
            {
                if (depth >= 10)
                {
                    return false;
                }
                result = Serial.New(t);
                CopyFields(value, result, t, map, depth + 1);
            }
            else
            {
                // Strings and values are copied; delegates, dictionaries and other classes are not.
                return value == null || value is string || t.IsValueType;
            }
            return true;
        }
    }
}
