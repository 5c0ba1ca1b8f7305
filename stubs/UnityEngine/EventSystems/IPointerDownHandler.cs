// Part of the stand-in for the Unity engine: the receiver of pointer-down events.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
