// Part of the stand-in for the Unity engine: the data of a pointer event.
namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
        public GameObject pointerPress;
        public GameObject pointerEnter;

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }
}
