// Part of the stand-in for the Unity engine: the base of input modules (the host's pointer calls dispatch).
namespace UnityEngine.EventSystems
{
    public abstract class BaseInputModule : UIBehaviour
    {
    }
}
