/*
 * Helpers on GameObject that fetch or add a component, tell a prefab asset from a scene instance,
 * and set a layer through a whole hierarchy.
 */
using UnityEngine;

namespace UnityUtilities.Extensions
{
    public static class GameObjectExtensions
    {
        public static T RequireComponent<T>(this GameObject gameObject) where T : Component
        {
            T component = gameObject.GetComponent<T>();
            if (component == null)
            {
                component = gameObject.AddComponent<T>();
            }
            return component;
        }

        public static bool IsPrefab(this GameObject gameObject)
        {
            // A prefab asset is not in any loaded scene, so its scene name is empty, while scene
            // instances carry their scene's name.
            return string.IsNullOrEmpty(gameObject.scene.name);
        }

        /// <summary>
        /// This is not an extension method. It sets the root first, then recurses into each child
        /// subtree in order, so the recursion depth equals the hierarchy depth.
        /// </summary>
        public static void SetLayerRecursively(GameObject root, int layer)
        {
            root.layer = layer;
            Transform transform = root.transform;
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                SetLayerRecursively(child.gameObject, layer);
            }
        }
    }
}
