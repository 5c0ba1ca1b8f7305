// Part of the stand-in for the Unity engine: the receiver of pointer-click events.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
