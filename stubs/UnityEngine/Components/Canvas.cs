// Part of the stand-in for the Unity engine: the root of a UI (nothing is drawn).
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }
}
