// Part of the stand-in for the Unity engine: the base of drawn UI elements (nothing is drawn).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public RectTransform rectTransform => owner.rectTransform;
    }
}
