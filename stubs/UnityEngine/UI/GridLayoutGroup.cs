// Part of the stand-in for the Unity engine: a grid layout group (no layout done).
namespace UnityEngine.UI
{
    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
        public Vector2 spacing { get; set; }
    }
}
