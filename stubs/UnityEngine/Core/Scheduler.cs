// Part of the stand-in for the Unity engine: runs coroutines, Invoke timers and timed destroys.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Scheduler
    {
        // An Invoke/InvokeRepeating call (repeat < 0: once), or a Destroy(obj, t) when target is set.
        private sealed class Timer
        {
            internal MonoBehaviour behaviour;
            internal string method;
            internal Object target;
            internal double next;
            internal float repeat;
        }

        private const double Epsilon = 1e-5;
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Timer> timers = new List<Timer>();

        internal static Coroutine Start(MonoBehaviour behaviour, IEnumerator routine, string method)
        {
            if (routine == null || !behaviour.owner.live || behaviour.destroyed || !behaviour.owner.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started: no routine, or the game object '" + behaviour.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { behaviour = behaviour, routine = routine, method = method };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        // Runs one step, then records what the coroutine waits for; at its end, resumes those waiting for it.
        private static void Step(Coroutine co)
        {
            bool more = false;
            if (!co.done && !co.behaviour.destroyed && co.behaviour.owner.activeInHierarchy)
            {
                try
                {
                    more = co.routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
            if (!more)
            {
                Stop(co);
                co.waiters.FindAll(w => !w.done && w.wait == Coroutine.Wait.Other).ForEach(Step);
                return;
            }
            object current = co.routine.Current;
            Coroutine inner = current is IEnumerator nested ? Start(co.behaviour, nested, null) : current as Coroutine;
            co.yieldFrame = Time.frame;
            // Any other yielded object resumes after one frame here; Unity waits for an
            // AsyncOperation to finish.
            co.wait = current is WaitForSeconds ? Coroutine.Wait.Seconds : current is WaitForEndOfFrame ? Coroutine.Wait.EndOfFrame
                : inner != null && !inner.done ? Coroutine.Wait.Other : Coroutine.Wait.Frame;
            co.until = Time.now + (current as WaitForSeconds)?.seconds ?? 0;
            if (co.wait == Coroutine.Wait.Other)
            {
                inner.waiters.Add(co);
            }
        }

        internal static void Stop(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        internal static void StopWhere(MonoBehaviour behaviour, Predicate<Coroutine> match) => coroutines.FindAll(c => c.behaviour == (object)behaviour && match(c)).ForEach(Stop);

        // Frame phase: resumes yields of null and of WaitForSeconds that are due (not ones made this frame).
        internal static void RunCoroutines() => Resume(co => Time.frame > co.yieldFrame
            && (co.wait == Coroutine.Wait.Frame || (co.wait == Coroutine.Wait.Seconds && Time.now >= co.until - Epsilon)));

        // End-of-frame phase: resumes the WaitForEndOfFrame yields made before it began.
        internal static void RunEndOfFrame() => Resume(co => co.wait == Coroutine.Wait.EndOfFrame);

        private static void Resume(Predicate<Coroutine> due) => coroutines.FindAll(due).ForEach(co =>
        {
            if (!co.done && due(co))
            {
                Step(co);
            }
        });

        internal static void AddTimer(MonoBehaviour behaviour, string method, Object target, float delay, float repeat)
        {
            timers.Add(new Timer { behaviour = behaviour, method = method, target = target, next = Time.now + delay, repeat = repeat });
        }

        internal static void CancelTimers(MonoBehaviour behaviour, string method) => timers.RemoveAll(t => t.behaviour == (object)behaviour && (method == null || t.method == method));

        // Timer phase: due Invoke calls run; due timed destroys are queued for the end of the frame.
        internal static void RunTimers()
        {
            foreach (Timer t in timers.FindAll(t => Time.now >= t.next - Epsilon))
            {
                if (!timers.Contains(t))
                {
                    continue;
                }
                if (t.repeat < 0f || t.behaviour == null)
                {
                    timers.Remove(t);
                }
                t.next = Math.Max(t.next + t.repeat, Time.now + Epsilon * 2);
                if (t.behaviour == null)
                {
                    Scene.Destroy(t.target, 0f);
                }
                else if (Reflect.CallByName(t.behaviour, t.method, false, null) == Reflect.Missing)
                {
                    Debug.LogError("Trying to Invoke method: " + t.behaviour.GetType().Name + "." + t.method + " couldn't be called.");
                    timers.Remove(t);
                }
            }
        }

        // Drops the coroutines and timers of a behaviour that goes away.
        internal static void Forget(MonoBehaviour behaviour)
        {
            StopWhere(behaviour, c => true);
            CancelTimers(behaviour, null);
        }

        internal static void Reset()
        {
            coroutines.ForEach(c => c.done = true);
            coroutines.Clear();
            timers.Clear();
        }
    }
}
