// Part of the stand-in for the Unity engine: the data of a UI event.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        /// <summary>
        /// The argument is dropped; Unity keeps it for selectedObject.
        /// </summary>
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }
}
