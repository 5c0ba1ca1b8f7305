// Part of the stand-in for the Unity engine: the touch input module (it holds nothing here).
namespace UnityEngine.EventSystems
{
    public class TouchInputModule : BaseInputModule
    {
    }
}
