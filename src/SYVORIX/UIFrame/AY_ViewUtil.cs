using UnityEngine;

namespace SYVORIX.UIFrame
{
    public static class AY_ViewUtil
    {
        /// <summary>
        /// Stretches the rect over its whole parent.
        /// </summary>
        public static void TransformFullParent(this RectTransform rt)
        {
            rt.anchorMin = Vector2.zero;
            rt.anchorMax = Vector2.one;
            rt.offsetMin = Vector2.zero;
            rt.offsetMax = Vector2.zero;
        }
    }
}
