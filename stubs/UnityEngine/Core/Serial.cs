// Part of the stand-in for the Unity engine: which fields are serialized, and their defaults.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

// The serializable flags are what Unity's serializer honours; their obsolescence is about BinaryFormatter.
#pragma warning disable SYSLIB0050

namespace UnityEngine
{
    internal static class Serial
    {
        private static readonly Dictionary<Type, List<FieldInfo>> fields = new Dictionary<Type, List<FieldInfo>>();
        private static readonly Dictionary<Type, bool> custom = new Dictionary<Type, bool>();

        // The serialized fields of a type and its bases up to Component: for this assembly's types every
        // field but [NonSerialized] ones; else public or [SerializeField] ones, not [NonSerialized] or readonly.
        internal static List<FieldInfo> Fields(Type type)
        {
            if (!fields.TryGetValue(type, out List<FieldInfo> list))
            {
                list = new List<FieldInfo>();
                for (Type t = type; t != typeof(Component) && t != typeof(object); t = t.BaseType)
                {
                    bool ours = t.Assembly == typeof(Object).Assembly;
                    list.AddRange(Array.FindAll(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        f => !f.IsNotSerialized && (ours || (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))))));
                }
                fields[type] = list;
            }
            return list;
        }

        // A [Serializable] class or struct of the game or engine (not of the framework, not an Object).
        internal static bool IsCustom(Type t)
        {
            if (!custom.TryGetValue(t, out bool yes))
            {
                string asm = t.Assembly.GetName().Name;
                yes = t.IsSerializable && !t.IsAbstract && !t.IsPrimitive && !t.IsEnum && !t.IsArray && !t.ContainsGenericParameters
                    && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                    && t.Assembly != typeof(object).Assembly && asm != "netstandard" && !asm.StartsWith("System.", StringComparison.Ordinal);
                custom[t] = yes;
            }
            return yes;
        }

        internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        internal static object New(Type t)
        {
            try
            {
                return Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                return RuntimeHelpers.GetUninitializedObject(t);
            }
        }

        // As Unity's serializer does: null arrays become empty, null lists, events and serializable classes new.
        internal static void FillDefaults(object obj, Type type, int depth)
        {
            foreach (FieldInfo f in Fields(type))
            {
                Type ft = f.FieldType;
                object v = f.GetValue(obj);
                bool nested = !ft.IsValueType && IsCustom(ft) && depth < 7;
                if (v == null && ft.IsArray && ft.GetArrayRank() == 1)
                {
                    f.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0));
                }
                else if (v == null && (IsList(ft) || (typeof(UnityEventBase).IsAssignableFrom(ft) && !ft.IsAbstract) || nested))
                {
                    f.SetValue(obj, v = New(ft));
                }
                if (nested && !(v is UnityEventBase) && v != null)
                {
                    FillDefaults(v, v.GetType(), depth + 1);
                }
            }
        }
    }
}
