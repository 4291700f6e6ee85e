// Stand-in for the Unity engine's Scene: a handle to a loaded (or once loaded) scene of the SceneManager.
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal readonly SceneData Data;

        internal Scene(SceneData data)
        {
            Data = data;
        }

        public string name => Data?.Name;

        public static bool operator ==(Scene a, Scene b)
        {
            return a.Data == b.Data;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return a.Data != b.Data;
        }

        public override bool Equals(object other)
        {
            return other is Scene scene && scene.Data == Data;
        }

        public override int GetHashCode()
        {
            return Data?.Handle ?? 0;
        }
    }
}
