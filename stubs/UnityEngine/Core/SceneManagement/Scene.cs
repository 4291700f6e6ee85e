// Stand-in for the Unity engine's Scene: a handle to a loaded (or once loaded) scene of the SceneManager.
using System.Linq;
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

        public int buildIndex => Data?.BuildIndex ?? -1;

        public bool isLoaded => Data != null && Data.IsLoaded;

        public int handle => Data?.Handle ?? 0;

        public bool IsValid()
        {
            return Data != null;
        }

        /// <summary>The scene's objects that have no parent, in creation order.</summary>
        public GameObject[] GetRootGameObjects()
        {
            var data = Data;
            return GameObject.All.Where(g => g && !g.IsAsset && g.transform.parent == null && g.SceneData == data).ToArray();
        }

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
            return handle;
        }
    }
}
