// Part of the stand-in for the Unity engine: a coroutine wait on scaled game time.
namespace UnityEngine
{
    // Yield it to resume once Time.time has advanced by the given seconds.
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
