// Part of the Unity engine stand-in: one loaded scene, as the SceneManager keeps it; Scene values refer to it.
namespace UnityEngine.StandIn
{
    internal sealed class SceneData
    {
        private static int nextHandle = 1;

        internal SceneData(string name)
        {
            Name = name;
            Handle = nextHandle++;
        }

        internal string Name { get; }

        internal int Handle { get; }

        internal bool IsLoaded { get; set; }
    }
}
