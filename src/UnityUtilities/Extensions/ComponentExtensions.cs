/*
 * Component-level shortcuts that forward to the GameObject helpers or to Object.Destroy.
 */
using UnityEngine;

namespace UnityUtilities.Extensions
{
    public static class ComponentExtensions
    {
        public static T RequireComponent<T>(this Component component) where T : Component
        {
            return component.gameObject.RequireComponent<T>();
        }

        public static void DestroyGameObject(this Component component)
        {
            // A destroyed component compares equal to null through Unity's overloaded operator, so
            // already-destroyed components are skipped too.
            if (component != null)
            {
                UnityEngine.Object.Destroy(component.gameObject);
            }
        }
        
        public static void DestroyComponent(this Component component)
        {
            if (component != null)
            {
                UnityEngine.Object.Destroy(component);
            }
        }

        public static bool IsPrefab(this Component component)
        {
            return component.gameObject.IsPrefab();
        }
    }
}
