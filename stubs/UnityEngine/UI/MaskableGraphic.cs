// Part of the stand-in for the Unity engine: a graphic that a mask could clip (no masking here).
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
    }
}
