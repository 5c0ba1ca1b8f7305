// Part of the stand-in for the Unity engine: the receiver of pointer-up events.
namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
