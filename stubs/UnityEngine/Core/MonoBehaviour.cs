// Part of the stand-in for the Unity engine: the base of game scripts (coroutines, Invoke).
using System.Collections;

namespace UnityEngine
{
    // A script. The engine finds its messages (Awake, Update, ...) by reflection.
    public class MonoBehaviour : Behaviour
    {
        // Runs the routine up to its first yield now; the rest follows frame by frame.
        public Coroutine StartCoroutine(IEnumerator routine) => Scheduler.Start(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartByName(methodName);

        private Coroutine StartByName(string methodName)
        {
            if (Reflect.CallByName(this, methodName, false, null) is IEnumerator routine)
            {
                return Scheduler.Start(this, routine, methodName);
            }
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started on " + name);
            return null;
        }

        public void StopCoroutine(Coroutine routine) => Scheduler.StopWhere(this, c => c == routine);

        // Stops this behaviour's coroutine running that very enumerator, if any.
        public void StopCoroutine(IEnumerator routine) => Scheduler.StopWhere(this, c => c.routine == routine);

        // Stops this behaviour's coroutines started by that method name.
        public void StopCoroutine(string methodName) => Scheduler.StopWhere(this, c => c.method == methodName);
        public void StopAllCoroutines() => Scheduler.StopWhere(this, c => true);

        public void Invoke(string methodName, float time) => Scheduler.AddTimer(this, methodName, null, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Scheduler.AddTimer(this, methodName, null, time, repeatRate);
        public void CancelInvoke(string methodName) => Scheduler.CancelTimers(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }
}
