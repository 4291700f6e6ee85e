// Stand-in for the Unity engine's SceneManager: named scenes that the host registers with what each
// creates when loaded (Host.RegisterScene). Loads and unloads happen on the host's next frame, as in
// the engine; a Single load destroys the objects of the other scenes except DontDestroyOnLoad ones.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        private static readonly List<SceneData> Loaded = new List<SceneData>();

        private static SceneData active;
        private static SceneData building;
        private static SceneData dontDestroyOnLoad;

        static SceneManager()
        {
            Reset();
        }

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static event UnityAction<Scene> sceneUnloaded;

        /// <summary>The scene that new objects go to: the one being built, else the active one.</summary>
        internal static SceneData TargetScene => building ?? active;

        internal static SceneData DontDestroyOnLoadScene => dontDestroyOnLoad ?? (dontDestroyOnLoad = new SceneData("DontDestroyOnLoad") { IsLoaded = true });

        internal static void Reset()
        {
            Builders.Clear();
            Loaded.Clear();
            sceneLoaded = null;
            sceneUnloaded = null;
            building = null;
            dontDestroyOnLoad = null;
            active = new SceneData("Untitled") { IsLoaded = true };
            Loaded.Add(active);
        }

        internal static void Register(string name, Action build)
        {
            Builders[name] = build;
        }

        public static Scene GetActiveScene()
        {
            return new Scene(active);
        }

        public static bool SetActiveScene(Scene scene)
        {
            if (scene.Data == null || !scene.Data.IsLoaded || !Loaded.Contains(scene.Data))
            {
                return false;
            }
            active = scene.Data;
            return true;
        }

        public static Scene GetSceneByName(string name)
        {
            // Only an exact name matches here, while the engine's GetSceneByName also finds a
            // loaded scene by its path as the build settings show it.
            return new Scene(Loaded.FirstOrDefault(s => s.Name == name));
        }

        /// <summary>Loads the scene on the host's next frame.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            LoadSceneAsync(sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            // Only an exact registered name is found here, while the engine also loads a scene
            // given by its path from the build settings; here a path gives this error.
            if (!Builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            return new AsyncOperation(() => Load(sceneName, mode), true);
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (scene.Data == null || !scene.Data.IsLoaded || !Loaded.Contains(scene.Data) || Loaded.Count == 1)
            {
                return null;
            }
            return new AsyncOperation(() => Unload(scene.Data), false);
        }

        private static void Load(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (var old in Loaded.ToList())
                {
                    Unload(old);
                }
            }
            var scene = new SceneData(name);
            Loaded.Add(scene);
            if (mode == LoadSceneMode.Single)
            {
                active = scene;
            }
            building = scene;
            try
            {
                Builders[name]?.Invoke();
            }
            finally
            {
                building = null;
            }
            scene.IsLoaded = true;
            sceneLoaded?.Invoke(new Scene(scene), mode);
        }

        private static void Unload(SceneData scene)
        {
            if (!Loaded.Contains(scene))
            {
                return;
            }
            Lifecycle.DestroyScene(scene);
            Loaded.Remove(scene);
            scene.IsLoaded = false;
            if (active == scene)
            {
                active = Loaded.FirstOrDefault() ?? active;
            }
            sceneUnloaded?.Invoke(new Scene(scene));
        }
    }
}
