// Part of the stand-in for the Unity engine: the UI event system and the selection.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static EventSystem s_Current;
        private GameObject selected;

        public static EventSystem current
        {
            get => s_Current == null ? null : s_Current;
            set => s_Current = value;
        }

        /// <summary>
        /// Only stores the object here, while Unity also sends deselect and select events to
        /// handlers.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected) => this.selected = selected;

        protected override void OnEnable()
        {
            if (current == null)
            {
                s_Current = this;
            }
        }

        protected override void OnDisable()
        {
            if (ReferenceEquals(s_Current, this))
            {
                s_Current = null;
            }
        }
    }
}
