// Part of the stand-in for the Unity engine: the pointer events an EventTrigger entry can react to.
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
