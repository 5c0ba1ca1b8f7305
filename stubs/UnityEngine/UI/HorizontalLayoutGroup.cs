// Part of the stand-in for the Unity engine: a row layout group (no layout done).
namespace UnityEngine.UI
{
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}
