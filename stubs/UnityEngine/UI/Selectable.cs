// Part of the stand-in for the Unity engine: the base of interactive UI controls.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    // Interactable unless it or a parent CanvasGroup says otherwise; while interactable, pointer
    // events show states through DoStateTransition (Pressed on down, Normal on up).
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        protected enum SelectionState
        {
            Normal,
            Highlighted,
            Pressed,
            Selected,
            Disabled
        }

        [SerializeField] private bool m_Interactable = true;
        [NonSerialized] private bool pointerDown;

        public bool interactable
        {
            get => m_Interactable;
            set
            {
                m_Interactable = value;
                Transition(value ? SelectionState.Normal : SelectionState.Disabled, true);
            }
        }

        public virtual bool IsInteractable() => m_Interactable && CanvasGroup.AllowUp(gameObject, false);

        /// <summary>
        /// Empty in this stub, so no colour tint, sprite swap or animation shows; Unity's
        /// Selectable applies its configured transition for the state.
        /// </summary>
        protected virtual void DoStateTransition(SelectionState state, bool instant)
        {
        }

        private void Transition(SelectionState state, bool always = false)
        {
            if (isActiveAndEnabled && (always || IsInteractable()))
            {
                DoStateTransition(state, false);
            }
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            pointerDown = true;
            Transition(SelectionState.Pressed);
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            pointerDown = false;
            Transition(SelectionState.Normal);
        }

        public virtual void OnPointerEnter(PointerEventData eventData) => Transition(pointerDown ? SelectionState.Pressed : SelectionState.Highlighted);
        public virtual void OnPointerExit(PointerEventData eventData) => Transition(SelectionState.Normal);
    }
}
