// Part of the stand-in for the Unity engine: the SerializeField attribute, which makes a non-public field serialized (prefab data, Instantiate).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
