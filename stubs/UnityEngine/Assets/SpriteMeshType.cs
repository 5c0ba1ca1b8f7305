// Part of the stand-in for the Unity engine: how a sprite's mesh is built.
namespace UnityEngine
{
    public enum SpriteMeshType
    {
        FullRect,
        Tight
    }
}
