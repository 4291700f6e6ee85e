// Stand-in for the Unity engine's Object: the base of everything the engine owns. Keeps a name and an
// instance id, clones GameObjects with their components and children (Instantiate), destroys at the end
// of the frame (Destroy), and follows the engine's rule that a destroyed object compares equal to null.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Object
    {
        private static int nextInstanceId = 1;

        /// <summary>Every object made, by its instance id, so that a serialized reference finds it again.</summary>
        private static readonly Dictionary<int, WeakReference<Object>> ById = new Dictionary<int, WeakReference<Object>>();

        private readonly int instanceId;
        private string objectName;

        public Object()
        {
            instanceId = nextInstanceId++;
            objectName = string.Empty;
            lock (ById)
            {
                ById[instanceId] = new WeakReference<Object>(this);
            }
        }

        /// <summary>The live object of that instance id, or null.</summary>
        internal static Object FindById(int id)
        {
            lock (ById)
            {
                return ById.TryGetValue(id, out var reference) && reference.TryGetTarget(out var found) && found ? found : null;
            }
        }

        public virtual string name
        {
            get => objectName;
            set => objectName = value ?? string.Empty;
        }

        public HideFlags hideFlags { get; set; }

        /// <summary>True once the object has been destroyed; it then compares equal to null.</summary>
        internal bool IsDestroyed { get; set; }

        public int GetInstanceID()
        {
            return instanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            if (other is Object otherObject)
            {
                return this == otherObject;
            }
            return other == null && IsDestroyed;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        public static bool operator ==(Object a, Object b)
        {
            var aDead = ReferenceEquals(a, null) || a.IsDestroyed;
            var bDead = ReferenceEquals(b, null) || b.IsDestroyed;
            if (aDead || bDead)
            {
                return aDead && bDead && (ReferenceEquals(a, null) || ReferenceEquals(b, null) || ReferenceEquals(a, b));
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.IsDestroyed;
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, null, false, null);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Cloner.Clone(original, parent, false, null);
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return Cloner.Clone(original, parent, instantiateInWorldSpace, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, null, true, Tuple.Create(position, rotation));
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null, false, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent, false, null);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Cloner.Clone(original, parent, worldPositionStays, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, null, true, Tuple.Create(position, rotation));
        }

        /// <summary>Destroys the object at the end of the current frame.</summary>
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>Destroys the object at the end of the first frame at least t seconds from now.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (!obj)
            {
                return;
            }
            Lifecycle.ScheduleDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject;
            if (gameObject == null && target is Component component)
            {
                gameObject = component.gameObject;
            }
            if (!gameObject)
            {
                return;
            }
            gameObject.transform.root.gameObject.MoveToScene(SceneManagement.SceneManager.DontDestroyOnLoadScene);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        private static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType(type).FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }

        /// <summary>Active scene objects of the type (and its subtypes); assets and inactive objects are left out.</summary>
        private static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var gameObject in GameObject.All.ToList())
            {
                if (!gameObject || gameObject.IsAsset || !gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(gameObject))
                {
                    found.Add(gameObject);
                }
                foreach (var component in gameObject.ComponentList)
                {
                    if (component && type.IsInstanceOfType(component))
                    {
                        found.Add(component);
                    }
                }
            }
            return found.ToArray();
        }
    }
}
