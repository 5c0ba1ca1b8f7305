// Part of the stand-in for the Unity engine: the events an EventTrigger entry reacts to.
namespace UnityEngine.EventSystems
{
    public enum EventTriggerType
    {
        PointerEnter,
        PointerExit,
        PointerDown,
        PointerUp,
        PointerClick
    }
}
