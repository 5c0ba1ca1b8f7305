// Part of the stand-in for the Unity engine: a graphic a mask could clip (no masking).
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
    }
}
