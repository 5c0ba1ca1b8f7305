// Part of the stand-in for the Unity engine: the live scene and the lifecycle of its objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    internal static class Scene
    {
        // Live GameObjects and scripts, in creation order.
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Object> pendingDestroy = new List<Object>();

        // Visits go and everything below it, parents first, over snapshots.
        private static void Walk(GameObject go, Action<GameObject> visit)
        {
            visit(go);
            Array.ForEach(go.rectTransform.children.ToArray(), c => Walk(c.owner, visit));
        }

        private static void ForScripts(GameObject root, Action<MonoBehaviour> action) => Walk(root, go => go.components.OfType<MonoBehaviour>().ToList().ForEach(action));

        internal static void Register(GameObject go)
        {
            go.live = true;
            objects.Add(go);
            behaviours.AddRange(go.components.OfType<MonoBehaviour>());
        }

        // Makes a built hierarchy live, then wakes what is active.
        internal static void GoLive(GameObject root)
        {
            Walk(root, Register);
            ActiveChanged(root);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && c.owner.live)
            {
                behaviours.Add(mb);
                Sync(mb);
            }
        }

        // Brings a script in line with its object: Awake once when active, OnEnable while active and
        // enabled, OnDisable when that ends (or when it is dying).
        private static void Sync(MonoBehaviour mb, bool dying = false)
        {
            if (!dying && !mb.awoken && !mb.destroyed && mb.owner.live && mb.owner.activeInHierarchy)
            {
                mb.awoken = true;
                Reflect.Send(mb, Reflect.Msg.Awake);
            }
            bool on = !dying && mb.awoken && !mb.destroyed && mb.isActiveAndEnabled;
            if (on != mb.enableSent)
            {
                mb.enableSent = on;
                Reflect.Send(mb, on ? Reflect.Msg.OnEnable : Reflect.Msg.OnDisable);
            }
        }

        // After SetActive or SetParent: wakes what became active; what became inactive is disabled and its coroutines end.
        internal static void ActiveChanged(GameObject go)
        {
            if (go.live && !go.destroyed)
            {
                ForScripts(go, mb =>
                {
                    Sync(mb);
                    if (!mb.owner.activeInHierarchy)
                    {
                        Scheduler.StopWhere(mb, co => true);
                    }
                });
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour mb && mb.owner.live)
            {
                Sync(mb);
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (t > 0f)
            {
                Scheduler.AddTimer(null, null, obj, t, -1f);
            }
            else if (obj && !pendingDestroy.Contains(obj))
            {
                pendingDestroy.Add(obj);
            }
        }

        // End of frame: destroys what was asked for, including what OnDestroy asks for.
        internal static void FlushDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                Array.ForEach(batch, DestroyNow);
            }
        }

        // OnDisable and OnDestroy, then the object (with its children) or component is gone.
        private static void DestroyNow(Object obj)
        {
            // Destroying a Transform is silently ignored here; Unity logs an error instead.
            if (obj.destroyed || obj is Transform)
            {
                return;
            }
            if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Sync(mb, true);
                    SendDestroy(mb);
                }
                c.owner.components.Remove(c);
                Kill(c);
            }
            else if (obj is GameObject go)
            {
                ForScripts(go, mb => Sync(mb, true));
                ForScripts(go, SendDestroy);
                go.rectTransform.parentT?.children.Remove(go.rectTransform);
                go.rectTransform.parentT = null;
                Walk(go, o =>
                {
                    objects.Remove(o);
                    o.destroyed = true;
                    o.components.ForEach(Kill);
                });
            }
            obj.destroyed = true;
        }

        private static void SendDestroy(MonoBehaviour mb)
        {
            if (mb.awoken && !mb.destroyed)
            {
                Reflect.Send(mb, Reflect.Msg.OnDestroy);
            }
        }

        private static void Kill(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                behaviours.Remove(mb);
                Scheduler.Forget(mb);
            }
        }

        internal static Object FindObjectOfType(Type type) => objects.Where(go => go.activeInHierarchy)
            .Select(go => type.IsInstanceOfType(go) ? go : (Object)go.GetComponent(type)).FirstOrDefault(o => o != null);

        // Host-side reset: every scene object is gone at once, without messages.
        internal static void Reset()
        {
            objects.ForEach(go => go.components.ForEach(c => c.destroyed = go.destroyed = true));
            objects.Clear();
            behaviours.Clear();
            pendingDestroy.Clear();
        }
    }
}
