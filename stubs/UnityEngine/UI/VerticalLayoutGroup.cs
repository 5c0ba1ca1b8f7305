// Part of the stand-in for the Unity engine: a column layout group (no layout done).
namespace UnityEngine.UI
{
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}
