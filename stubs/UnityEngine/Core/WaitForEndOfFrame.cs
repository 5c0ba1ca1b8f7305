// Part of the stand-in for the Unity engine: a coroutine wait until the end of the frame.
namespace UnityEngine
{
    // Yield it to resume after LateUpdate and OnGUI, before deferred destroys.
    public sealed class WaitForEndOfFrame
    {
    }
}
