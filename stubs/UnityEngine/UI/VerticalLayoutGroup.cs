// Part of the stand-in for the Unity engine: a column layout group (kept, nothing is laid out).
namespace UnityEngine.UI
{
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}
