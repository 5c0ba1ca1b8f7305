using UnityEngine;

namespace RalbeVex.Utils
{
    public static class AY_GameObjectExt
    {
        /// <summary>
        /// Puts the object under the parent with a zero local position and a unit scale.
        /// </summary>
        public static void SetParentAndAlign(this GameObject child, GameObject parent)
        {
            child.transform.SetParent(parent.transform, false);
            child.transform.localPosition = Vector3.zero;
            child.transform.localScale = Vector3.one;
        }
    }
}
