// Part of the Unity engine stand-in: the hooks of the program that plays the engine's part. It drives
// the frame loop (Step), clears everything (Reset), and registers scenes and makes prefabs.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
    public static class Host
    {
        /// <summary>While set, new GameObjects are assets (prefabs): in no scene, with no lifecycle messages.</summary>
        internal static bool CreatingAssets;

        /// <summary>The folder of the data that ships with the game, read by Resources.Load.</summary>
        public static string ResourcesRoot { get; set; }

        /// <summary>Runs one frame: due scene loads and async operations, Start for new scripts, Update,
        /// coroutines, the animators, LateUpdate, end-of-frame coroutines, then the destroys asked for.</summary>
        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            var due = NextFrame.ToList();
            NextFrame.Clear();
            due.ForEach(action => action());
            AsyncOperations.RunFrame();
            Lifecycle.RunStarts();
            Lifecycle.RunMessage("Update");
            Coroutines.RunFrame();
            Animator.RunFrame(deltaTime);
            Lifecycle.RunMessage("LateUpdate");
            Coroutines.RunEndOfFrame();
            Lifecycle.RunDestroyQueue();
        }

        private static readonly List<Action> NextFrame = new List<Action>();

        /// <summary>Runs the action at the start of the next frame, as an outside library's answer arrives:
        /// for the stand-ins of libraries that call back later.</summary>
        public static void RunNextFrame(Action action)
        {
            NextFrame.Add(action);
        }

        /// <summary>Clears all objects, scenes, registrations, pending work and time. As when the engine
        /// quits, the scenes' objects are destroyed first, with their OnDestroy.</summary>
        public static void Reset()
        {
            Lifecycle.DestroyScene(null);
            foreach (var gameObject in GameObject.All.ToList())
            {
                gameObject.IsDestroyed = true;
                foreach (var component in gameObject.ComponentList)
                {
                    component.IsDestroyed = true;
                }
            }
            GameObject.All.Clear();
            NextFrame.Clear();
            Lifecycle.Reset();
            Coroutines.Running.Clear();
            AsyncOperations.Pending.Clear();
            Resources.Reset();
            PlayerPrefs.Reset();
            SceneManager.Reset();
            Time.Reset();
        }

        /// <summary>Registers a scene by name, with what it creates when loaded.</summary>
        public static void RegisterScene(string name, Action build)
        {
            SceneManager.Register(name, build);
        }

        /// <summary>Makes a GameObject that is an asset (a prefab): in no scene and getting no lifecycle
        /// messages; its clones (Instantiate) are live scene objects. Objects parented under it become assets too.</summary>
        public static GameObject NewPrefab(string name)
        {
            CreatingAssets = true;
            try
            {
                return new GameObject(name);
            }
            finally
            {
                CreatingAssets = false;
            }
        }
    }
}
