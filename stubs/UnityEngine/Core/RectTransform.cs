// Part of the stand-in for the Unity engine: the UI transform every GameObject has here.
namespace UnityEngine
{
    // Size, anchors and pivot; anchoredPosition is the local position's x and y.
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        // Lower-left corner relative to the anchors; setting it resizes and moves.
        public Vector2 offsetMin
        {
            get => anchoredPosition - Scale(sizeDelta, pivot);
            set
            {
                Vector2 d = value - offsetMin;
                sizeDelta -= d;
                anchoredPosition += Scale(d, Vector2.one - pivot);
            }
        }

        // Upper-right corner relative to the anchors; setting it resizes and moves.
        public Vector2 offsetMax
        {
            get => anchoredPosition + Scale(sizeDelta, Vector2.one - pivot);
            set
            {
                Vector2 d = value - offsetMax;
                sizeDelta += d;
                anchoredPosition += Scale(d, pivot);
            }
        }

        // Parent's size times the anchor span plus sizeDelta; a root spans Engine.ScreenSize.
        public Rect rect
        {
            get
            {
                Vector2 size = Engine.ScreenSize;
                if (parentT is RectTransform p)
                {
                    Rect pr = p.rect;
                    size = Scale(new Vector2(pr.width, pr.height), anchorMax - anchorMin) + sizeDelta;
                }
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        private static Vector2 Scale(Vector2 a, Vector2 b) => new Vector2(a.x * b.x, a.y * b.y);
    }
}
