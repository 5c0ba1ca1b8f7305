// Part of the stand-in for the Unity engine: the base of input modules.
namespace UnityEngine.EventSystems
{
    public abstract class BaseInputModule : UIBehaviour
    {
    }
}
