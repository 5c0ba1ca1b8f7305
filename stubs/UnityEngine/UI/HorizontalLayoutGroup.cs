// Part of the stand-in for the Unity engine: a row layout group (kept, nothing is laid out).
namespace UnityEngine.UI
{
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}
