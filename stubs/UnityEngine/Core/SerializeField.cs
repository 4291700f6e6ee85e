// Stand-in for the Unity engine's SerializeField: marks a private field as serialized (cloned by
// Instantiate, written by JsonUtility).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
