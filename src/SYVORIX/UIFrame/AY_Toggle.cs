using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SYVORIX.UIFrame
{
    /// <summary>
    /// An on/off switch: a click flips isOn, then reports the toggle's name.
    /// </summary>
    public class AY_Toggle : Selectable, IPointerClickHandler
    {
        public bool isOn;
        public UnityEvent<string> onClick = new UnityEvent<string>();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsInteractable())
            {
                isOn = !isOn;
                onClick.Invoke(name);
            }
        }
    }
}
