// Stand-in for the Unity engine's GameObject: holds its components (always a Transform first), its own
// active state and tag/layer; lifecycle messages of its components follow its active state in the
// hierarchy, as in the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        /// <summary>Every GameObject alive, in creation order.</summary>
        internal static readonly List<GameObject> All = new List<GameObject>();

        internal readonly List<Component> ComponentList = new List<Component>();

        private bool selfActive = true;
        private SceneData sceneData;

        public GameObject(string name)
        {
            this.name = name;
            IsAsset = Host.CreatingAssets;
            sceneData = IsAsset ? null : SceneManager.TargetScene;
            All.Add(this);
            AddComponentInternal(typeof(Transform));
        }

        /// <summary>Asset objects (prefabs registered by the host) belong to no scene and get no lifecycle messages.</summary>
        internal bool IsAsset { get; set; }

        internal SceneData SceneData => transform.parent == null ? sceneData : transform.root.gameObject.sceneData;

        public Transform transform { get; private set; }

        public GameObject gameObject => this;

        /// <summary>
        /// Any int is stored; Unity accepts only layers 0 to 31 and logs an error for others.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf => selfActive;

        public bool activeInHierarchy
        {
            get
            {
                if (!selfActive || IsDestroyed)
                {
                    return false;
                }
                var parent = transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public Scene scene => new Scene(SceneData);

        public void SetActive(bool value)
        {
            if (selfActive == value)
            {
                return;
            }
            var wasActive = activeInHierarchy;
            selfActive = value;
            var isActive = activeInHierarchy;
            if (wasActive != isActive)
            {
                Lifecycle.HierarchyActiveChanged(this, isActive);
            }
        }

        /// <summary>The place of this root object among the roots of its scene.</summary>
        internal int SceneRootIndex()
        {
            var data = SceneData;
            return All.Where(g => g && !g.IsAsset && g.transform.parent == null && g.SceneData == data).ToList().IndexOf(this);
        }

        internal void MoveToScene(SceneData target)
        {
            sceneData = target;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Adds the component, and first the ones its RequireComponent attributes name; it gets
        /// Awake and OnEnable at once if the object is active.</summary>
        private Component AddComponent(Type componentType)
        {
            // Only RequireComponent is honoured: DisallowMultipleComponent is not checked, so a
            // second copy of such a component is added here, where Unity logs an error and returns
            // null.
            foreach (var required in componentType.GetCustomAttributes(typeof(RequireComponent), true).Cast<RequireComponent>())
            {
                foreach (var requiredType in required.Types)
                {
                    if (requiredType != null && GetComponent(requiredType) == null)
                    {
                        AddComponent(requiredType);
                    }
                }
            }
            var component = AddComponentInternal(componentType);
            Lifecycle.ComponentAdded(component);
            return component;
        }

        /// <summary>Adds the component with no RequireComponent handling and no messages.</summary>
        internal Component AddComponentInternal(Type componentType)
        {
            var component = Component.Create(componentType, this);
            if (component is Transform newTransform)
            {
                var old = transform;
                transform = newTransform;
                if (old != null)
                {
                    newTransform.TakeOver(old);
                    ComponentList[ComponentList.IndexOf(old)] = newTransform;
                    return component;
                }
            }
            ComponentList.Add(component);
            return component;
        }

        internal void RemoveComponent(Component component)
        {
            ComponentList.Remove(component);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (var component in ComponentList)
            {
                if (component && type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return null;
        }

        internal Component[] GetComponents(Type type)
        {
            return ComponentList.Where(c => c && type.IsInstanceOfType(c)).ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            results.AddRange(ComponentList.Where(c => c && c is T).Cast<T>());
        }

        public T GetComponentInChildren<T>()
        {
            return (T)(object)GetComponentsInChildren(typeof(T), false).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        public void GetComponentsInChildren<T>(List<T> results)
        {
            GetComponentsInChildren(false, results);
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponentsInChildren<T>(includeInactive));
        }

        /// <summary>Depth first, this object first; inactive objects are skipped unless asked for.</summary>
        private Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var found = new List<Component>();
            CollectInChildren(type, includeInactive, found);
            return found.ToArray();
        }

        private void CollectInChildren(Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            found.AddRange(GetComponents(type));
            foreach (var child in transform.Children.ToList())
            {
                child.gameObject.CollectInChildren(type, includeInactive, found);
            }
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T));
        }

        private Component GetComponentInParent(Type type)
        {
            return GetComponentsInParent(type, false).FirstOrDefault();
        }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            return GetComponentsInParent(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        /// <summary>This object first, then up the parent chain.</summary>
        private Component[] GetComponentsInParent(Type type, bool includeInactive)
        {
            var found = new List<Component>();
            for (var current = transform; current != null; current = current.parent)
            {
                if (includeInactive || current.gameObject.activeInHierarchy)
                {
                    found.AddRange(current.gameObject.GetComponents(type));
                }
            }
            return found.ToArray();
        }

    }
}
