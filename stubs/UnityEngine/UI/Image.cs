// Part of the stand-in for the Unity engine: a UI image showing a sprite.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        // How the sprite fills the rectangle.
        public enum Type
        {
            Simple,
            Sliced,
            Filled
        }

        public Sprite sprite { get; set; }
        public Type type { get; set; }
        public float fillAmount { get; set; } = 1f;

        // Sizes the rectangle to the sprite's texture, if there is one.
        public virtual void SetNativeSize()
        {
            if (sprite != null && sprite.texture != null)
            {
                rectTransform.sizeDelta = new Vector2(sprite.texture.width, sprite.texture.height);
            }
        }
    }
}
