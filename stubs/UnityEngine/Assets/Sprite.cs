// Part of the stand-in for the Unity engine: a sprite, a region of a texture.
namespace UnityEngine
{
    public class Sprite : Object
    {
        private Sprite()
        {
        }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = texture == null ? "" : texture.name };
    }
}
