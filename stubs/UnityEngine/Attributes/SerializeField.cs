// Part of the stand-in for the Unity engine: the SerializeField attribute (serialize a non-public field).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
