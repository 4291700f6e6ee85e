// Stand-in for the Unity engine's PreserveAttribute (UnityEngine.Scripting): keeps code from being
// stripped by the engine's linker; the game's files name its namespace only, so it is kept only.
using System;

namespace UnityEngine.Scripting
{
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class PreserveAttribute : Attribute
    {
    }
}
