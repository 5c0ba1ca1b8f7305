// Part of the stand-in for the Unity engine: finds and calls script methods by name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Reflect
    {
        // The messages the engine sends; none takes a parameter.
        internal enum Msg { Awake, Start, Update, LateUpdate, FixedUpdate, OnGUI, OnEnable, OnDisable, OnDestroy }

        // Returned by CallByName when no method matched.
        internal static readonly object Missing = new object();

        private const BindingFlags Declared = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance;
        private static readonly Dictionary<Type, MethodInfo[]> messages = new Dictionary<Type, MethodInfo[]>();
        private static readonly Dictionary<string, MethodInfo> byName = new Dictionary<string, MethodInfo>();

        // Per type, each message's instance method with exactly its parameter list, nearest type first.
        private static MethodInfo Message(Type type, Msg msg)
        {
            if (!messages.TryGetValue(type, out MethodInfo[] found))
            {
                found = Enum.GetValues(typeof(Msg)).Cast<Msg>().Select(m =>
                {
                    MethodInfo mi = null;
                    for (Type t = type; t != typeof(MonoBehaviour) && mi == null; t = t.BaseType)
                    {
                        mi = t.GetMethod(m.ToString(), Declared, null, Type.EmptyTypes, null);
                    }
                    return mi;
                }).ToArray();
                messages[type] = found;
            }
            return found[(int)msg];
        }

        internal static bool Has(MonoBehaviour mb, Msg msg) => Message(mb.GetType(), msg) != null;

        // Sends a message if the script has it; returns what it returned.
        internal static object Send(MonoBehaviour mb, Msg msg)
        {
            MethodInfo m = Message(mb.GetType(), msg);
            return m == null ? null : Call(mb, m, null);
        }

        // Calls, logging an exception the way the engine does instead of throwing it.
        private static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(m.IsStatic ? null : target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException ?? e);
                return null;
            }
        }

        // A method of any access, static too, on the type or its bases: with an argument, one taking
        // it (else one with no parameters); without, one with no parameters.
        private static MethodInfo Find(Type type, string name, bool hasArg, object arg)
        {
            string key = type.AssemblyQualifiedName + "|" + name + "|" + (hasArg ? arg?.GetType().FullName ?? "null" : "-");
            if (byName.TryGetValue(key, out MethodInfo found))
            {
                return found;
            }
            List<MethodInfo> all = new List<MethodInfo>();
            for (Type t = type; t != null; t = t.BaseType)
            {
                all.AddRange(t.GetMethods(Declared | BindingFlags.Static).Where(m => m.Name == name && !m.IsGenericMethodDefinition));
            }
            found = all.FirstOrDefault(m => hasArg && m.GetParameters().Length == 1 && Accepts(m.GetParameters()[0].ParameterType, arg))
                ?? all.FirstOrDefault(m => m.GetParameters().Length == 0);
            return byName[key] = found;
        }

        private static bool Accepts(Type p, object arg) => arg == null
            ? !p.IsValueType || Nullable.GetUnderlyingType(p) != null
            : p.IsInstanceOfType(arg) || (arg is IConvertible && (p.IsPrimitive || p.IsEnum));

        // Calls a method found by Find; returns its result, or Missing when none.
        internal static object CallByName(object target, string name, bool hasArg, object arg)
        {
            MethodInfo m = Find(target.GetType(), name, hasArg, arg);
            if (m == null)
            {
                return Missing;
            }
            Type p = m.GetParameters().FirstOrDefault()?.ParameterType;
            if (p != null && arg != null && !p.IsInstanceOfType(arg))
            {
                arg = p.IsEnum ? Enum.ToObject(p, arg) : Convert.ChangeType(arg, p);
            }
            return Call(target, m, p == null ? null : new[] { arg });
        }

        // Unity's SendMessage: every script on the object that has the method.
        internal static void SendMessage(GameObject go, string name, bool hasArg, object arg)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                received |= c is MonoBehaviour && !c.destroyed && CallByName(c, name, hasArg, arg) != Missing;
            }
            if (!received)
            {
                Debug.LogWarning("SendMessage " + name + " has no receiver!");
            }
        }
    }
}
