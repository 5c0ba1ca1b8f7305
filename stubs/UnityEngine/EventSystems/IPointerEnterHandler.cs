// Part of the stand-in for the Unity engine: the receiver of pointer-enter events.
namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}
