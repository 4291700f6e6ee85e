// Part of the Unity engine stand-in: the lifecycle of scripts (Awake, OnEnable, Start, Update,
// LateUpdate, OnDisable, OnDestroy) and the destroy queue, in the engine's order.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
    /// <summary>
    /// Keeps a list of the scripts on live scene objects and sends them their lifecycle messages:
    /// Awake and OnEnable when they are added or become active, Start and then each frame's named
    /// message once they are awake and active, and OnDisable and OnDestroy when they are destroyed.
    /// Its Awoken, EnableSent and Started flags stop a message from being sent twice. Destroys
    /// asked for with a delay wait in a queue, keyed by the time they fall due, until
    /// RunDestroyQueue runs them.
    /// </summary>
    internal static class Lifecycle
    {
        /// <summary>Every script alive on a scene object, in the order they were added.</summary>
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();

        private static readonly List<KeyValuePair<Object, float>> DestroyQueue = new List<KeyValuePair<Object, float>>();

        internal static void Reset()
        {
            Behaviours.Clear();
            DestroyQueue.Clear();
        }

        internal static void ComponentAdded(Component component)
        {
            var behaviour = component as MonoBehaviour;
            if (behaviour == null || component.gameObject.IsAsset)
            {
                return;
            }
            Behaviours.Add(behaviour);
            if (component.gameObject.activeInHierarchy)
            {
                Wake(behaviour);
                if (behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Enable(behaviour);
                }
            }
        }

        /// <summary>Scripts of an object made from an asset (a clone) join the frame loop.</summary>
        internal static void Register(MonoBehaviour behaviour)
        {
            if (!Behaviours.Contains(behaviour))
            {
                Behaviours.Add(behaviour);
            }
        }

        private static void Wake(MonoBehaviour behaviour)
        {
            if (behaviour.Awoken)
            {
                return;
            }
            behaviour.Awoken = true;
            Messages.Call(behaviour, "Awake");
        }

        private static void Enable(MonoBehaviour behaviour)
        {
            if (behaviour.EnableSent)
            {
                return;
            }
            behaviour.EnableSent = true;
            Messages.Call(behaviour, "OnEnable");
        }

        private static void Disable(MonoBehaviour behaviour)
        {
            if (!behaviour.EnableSent)
            {
                return;
            }
            behaviour.EnableSent = false;
            Messages.Call(behaviour, "OnDisable");
        }

        internal static void EnabledChanged(Behaviour changed)
        {
            var behaviour = changed as MonoBehaviour;
            if (behaviour == null || behaviour.IsDestroyed || behaviour.gameObject.IsAsset || !behaviour.gameObject.activeInHierarchy)
            {
                return;
            }
            if (behaviour.enabled)
            {
                Wake(behaviour);
                Enable(behaviour);
            }
            else
            {
                Disable(behaviour);
            }
        }

        /// <summary>An object became active or inactive in the hierarchy: its scripts and those below it
        /// get Awake/OnEnable, or OnDisable (and lose their coroutines).</summary>
        internal static void HierarchyActiveChanged(GameObject root, bool active)
        {
            if (root.IsAsset)
            {
                return;
            }
            foreach (var gameObject in Subtree(root))
            {
                if (gameObject.activeInHierarchy != active || gameObject.IsDestroyed)
                {
                    continue;
                }
                foreach (var behaviour in gameObject.ComponentList.OfType<MonoBehaviour>().ToList())
                {
                    if (!behaviour || !Behaviours.Contains(behaviour))
                    {
                        continue;
                    }
                    if (active)
                    {
                        Wake(behaviour);
                        if (behaviour && behaviour.enabled && gameObject.activeInHierarchy)
                        {
                            Enable(behaviour);
                        }
                    }
                    else
                    {
                        Disable(behaviour);
                        Coroutines.StopAll(behaviour);
                    }
                }
            }
        }

        /// <summary>The object and everything below it, parents first.</summary>
        internal static List<GameObject> Subtree(GameObject root)
        {
            var result = new List<GameObject>();
            var pending = new Stack<Transform>();
            pending.Push(root.transform);
            while (pending.Count > 0)
            {
                var current = pending.Pop();
                result.Add(current.gameObject);
                for (var i = current.Children.Count - 1; i >= 0; i--)
                {
                    pending.Push(current.Children[i]);
                }
            }
            return result;
        }

        internal static void RunStarts()
        {
            foreach (var behaviour in Behaviours.ToList())
            {
                if (behaviour && !behaviour.Started && behaviour.Awoken && behaviour.isActiveAndEnabled)
                {
                    behaviour.Started = true;
                    Messages.Call(behaviour, "Start");
                }
            }
        }

        internal static void RunMessage(string message)
        {
            foreach (var behaviour in Behaviours.ToList())
            {
                if (behaviour && behaviour.Started && behaviour.isActiveAndEnabled)
                {
                    Messages.Call(behaviour, message);
                }
            }
        }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            DestroyQueue.Add(new KeyValuePair<Object, float>(target, Time.time + delay));
        }

        /// <summary>Destroys what was asked for and is due, at the end of the frame.</summary>
        internal static void RunDestroyQueue()
        {
            var due = DestroyQueue.Where(entry => entry.Value <= Time.time).ToList();
            DestroyQueue.RemoveAll(entry => entry.Value <= Time.time);
            foreach (var entry in due)
            {
                if (entry.Key)
                {
                    DestroyNow(entry.Key);
                }
            }
        }

        internal static void DestroyNow(Object target)
        {
            switch (target)
            {
                case GameObject gameObject:
                    DestroyGameObject(gameObject);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the Transform component is not permitted; destroy its GameObject instead.");
                    break;
                case Component component:
                    DestroyComponent(component);
                    break;
                case ScriptableObject asset:
                    Messages.Call(asset, "OnDisable");
                    Messages.Call(asset, "OnDestroy");
                    asset.IsDestroyed = true;
                    break;
                default:
                    target.IsDestroyed = true;
                    break;
            }
        }

        private static void DestroyComponent(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                Disable(behaviour);
                Coroutines.StopAll(behaviour);
                if (behaviour.Awoken)
                {
                    Messages.Call(behaviour, "OnDestroy");
                }
                Behaviours.Remove(behaviour);
            }
            component.IsDestroyed = true;
            component.gameObject.RemoveComponent(component);
        }

        private static void DestroyGameObject(GameObject root)
        {
            var all = Subtree(root);
            foreach (var gameObject in all)
            {
                foreach (var behaviour in gameObject.ComponentList.OfType<MonoBehaviour>().ToList())
                {
                    Disable(behaviour);
                    Coroutines.StopAll(behaviour);
                }
            }
            foreach (var gameObject in all)
            {
                foreach (var behaviour in gameObject.ComponentList.OfType<MonoBehaviour>().ToList())
                {
                    if (behaviour.Awoken)
                    {
                        Messages.Call(behaviour, "OnDestroy");
                    }
                    Behaviours.Remove(behaviour);
                }
            }
            root.transform.parent?.Children.Remove(root.transform);
            foreach (var gameObject in all)
            {
                foreach (var component in gameObject.ComponentList)
                {
                    component.IsDestroyed = true;
                }
                gameObject.IsDestroyed = true;
                GameObject.All.Remove(gameObject);
            }
        }

        /// <summary>Destroys every root object of the scene, at once, active or not; with no scene, every
        /// root object there is.</summary>
        internal static void DestroyScene(SceneData scene)
        {
            foreach (var gameObject in GameObject.All.ToList())
            {
                if (gameObject && gameObject.transform.parent == null && (scene == null || gameObject.SceneData == scene))
                {
                    DestroyGameObject(gameObject);
                }
            }
        }
    }
}
