// Part of the stand-in for the Unity engine: alpha, interaction and input blocking for a UI subtree.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }

        // Whether each enabled group from go up its parents allows it (raycasts or interaction),
        // stopping after a group that ignores its parents.
        internal static bool AllowUp(GameObject go, bool raycasts)
        {
            for (Transform t = go.rectTransform; t != null; t = t.parentT)
            {
                bool stop = false;
                foreach (Component c in t.owner.components)
                {
                    if (c is CanvasGroup g && g.enabled)
                    {
                        if (!(raycasts ? g.blocksRaycasts : g.interactable))
                        {
                            return false;
                        }
                        stop |= g.ignoreParentGroups;
                    }
                }
                if (stop)
                {
                    break;
                }
            }
            return true;
        }
    }
}
