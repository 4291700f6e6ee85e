// Part of the Unity engine stand-in: Instantiate. Clones a GameObject with its components and children,
// copying serialized fields by reflection; references to objects inside the cloned hierarchy point to
// their clones, as in the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine.StandIn
{
    internal static class Cloner
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Transform parent, bool worldSpace, Tuple<Vector3, Quaternion> placement)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            switch (original)
            {
                case GameObject gameObject:
                    return CloneGameObject(gameObject, parent, worldSpace, placement, null);
                case Component component:
                    return CloneGameObject(component.gameObject, parent, worldSpace, placement, component);
                default:
                    return CloneAsset(original);
            }
        }

        private static Object CloneAsset(Object original)
        {
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            var map = new Dictionary<Object, Object>();
            CopyFields(original, copy, map);
            copy.name = original.name + "(Clone)";
            if (copy is ScriptableObject)
            {
                Messages.Call(copy, "Awake");
                Messages.Call(copy, "OnEnable");
            }
            return copy;
        }

        private static Object CloneGameObject(GameObject original, Transform parent, bool worldSpace, Tuple<Vector3, Quaternion> placement, Component wanted)
        {
            var map = new Dictionary<Object, Object>();
            var wasCreatingAssets = Host.CreatingAssets;
            Host.CreatingAssets = true;
            GameObject root;
            try
            {
                root = BuildShells(original, map);
            }
            finally
            {
                Host.CreatingAssets = wasCreatingAssets;
            }
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component sourceComponent && !(pair.Key is Transform && pair.Key.GetType() == typeof(Transform)))
                {
                    CopyFields(sourceComponent, pair.Value, map);
                }
            }
            root.name = original.name + "(Clone)";

            var toAsset = parent != null && parent.gameObject.IsAsset;
            var clones = Lifecycle.Subtree(root);
            foreach (var clone in clones)
            {
                clone.IsAsset = toAsset;
            }
            root.MoveToScene(SceneManagement.SceneManager.TargetScene);

            var source = original.transform;
            var rootTransform = root.transform;
            if (placement != null)
            {
                rootTransform.SetParent(parent, false);
                rootTransform.position = placement.Item1;
                rootTransform.rotation = placement.Item2;
            }
            else if (parent != null && !worldSpace)
            {
                rootTransform.SetParent(parent, false);
            }
            else
            {
                rootTransform.localPosition = source.position;
                rootTransform.localRotation = source.rotation;
                rootTransform.localScale = source.lossyScale;
                if (parent != null)
                {
                    rootTransform.SetParent(parent, true);
                }
            }

            if (!toAsset)
            {
                foreach (var clone in clones)
                {
                    foreach (var behaviour in clone.ComponentList.OfType<MonoBehaviour>())
                    {
                        Lifecycle.Register(behaviour);
                    }
                }
                if (root.activeInHierarchy)
                {
                    Lifecycle.HierarchyActiveChanged(root, true);
                }
            }
            return wanted == null ? (Object)root : map.TryGetValue(wanted, out var clonedComponent) ? clonedComponent : null;
        }

        /// <summary>Makes the objects and components of the copy, with the same active states and hierarchy, but no data yet.</summary>
        private static GameObject BuildShells(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            map[source] = copy;
            copy.layer = source.layer;
            copy.hideFlags = source.hideFlags;
            if (!source.activeSelf)
            {
                copy.SetActive(false);
            }
            foreach (var component in source.ComponentList)
            {
                Component cloned;
                if (component is Transform)
                {
                    cloned = component.GetType() == typeof(Transform) ? copy.transform : copy.AddComponentInternal(component.GetType());
                    var transform = (Transform)cloned;
                    transform.localPosition = source.transform.localPosition;
                    transform.localRotation = source.transform.localRotation;
                    transform.localScale = source.transform.localScale;
                }
                else
                {
                    cloned = copy.AddComponentInternal(component.GetType());
                    if (component is Behaviour behaviour)
                    {
                        ((Behaviour)cloned).enabled = behaviour.enabled;
                    }
                }
                map[component] = cloned;
            }
            foreach (var child in source.transform.Children)
            {
                var childCopy = BuildShells(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        /// <summary>Copies the data of one object onto another of the same type. Game scripts give their
        /// serialized fields; the engine's own components (the other stand-ins) give all their fields.</summary>
        private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (var field in FieldsToCopy(source.GetType()))
            {
                field.SetValue(target, CopyValue(field.GetValue(source), map, 0));
            }
        }

        private static IEnumerable<FieldInfo> FieldsToCopy(Type type)
        {
            var engineAssembly = typeof(Object).Assembly;
            for (var current = type; current != null && current != typeof(object) && !SerializedFields.IsEngineBase(current); current = current.BaseType)
            {
                if (current.Assembly != engineAssembly)
                {
                    continue;
                }
                foreach (var field in current.GetFields(Declared))
                {
                    if (!field.IsLiteral && !field.IsInitOnly)
                    {
                        yield return field;
                    }
                }
            }
            foreach (var field in SerializedFields.Of(type))
            {
                if (field.DeclaringType.Assembly != engineAssembly)
                {
                    yield return field;
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                // A null stays null in the copy, even in a field of a serializable class. The
                // engine's serializer keeps no nulls for such classes, so its clone would get a
                // new instance with default values.
                case null:
                    return null;
                case Object unityObject:
                    return map.TryGetValue(unityObject, out var mapped) ? mapped : unityObject;
                case string _:
                    return value;
                case Array array:
                    var arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (var i = 0; i < array.Length; i++)
                    {
                        arrayCopy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                    }
                    return arrayCopy;
            }
            var type = value.GetType();
            if (type.IsValueType)
            {
                return value;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var listCopy = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value)
                {
                    listCopy.Add(CopyValue(item, map, depth + 1));
                }
                return listCopy;
            }
            if (depth < 10 && SerializedFields.IsSerializableType(type, false) && !typeof(Delegate).IsAssignableFrom(type))
            {
                var copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true)
                    : FormatterServices.GetUninitializedObject(type);
                foreach (var field in SerializedFields.Of(type))
                {
                    field.SetValue(copy, CopyValue(field.GetValue(value), map, depth + 1));
                }
                return copy;
            }
            return value;
        }
    }
}
