/*
 * Sprite rendering helpers: a lazily created shared material using the Sprites/Default shader, and
 * methods that set the sorting layer, and optionally the order, on every SpriteRenderer under a
 * root. The renderers are gathered into a pooled list, and includeInActive decides whether
 * renderers on inactive children are included.
 */
using System.Collections.Generic;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using UnityEngine;

namespace UnityUtilities.UI.Helpers
{
    public static class SpriteRendererHelper
    {
        private static Material defaultIconMaterial;
        
        public static Material GetDefaultIconMaterial()
        {
            // Unity's null check also recreates the material if the cached one was destroyed.
            if (defaultIconMaterial == null)
            {
                defaultIconMaterial = new Material(Shader.Find("Sprites/Default"));
            }

            return defaultIconMaterial;
        }
        
        public static void SetSortingLayerInHierarchy(GameObject rootGameObject, string sortingLayer, int sortingOrder, bool includeInActive = false)
        {
            List<SpriteRenderer> spriteRenderers = ListPool<SpriteRenderer>.Get();
            rootGameObject.GetComponentsInChildren(includeInActive, spriteRenderers);
            foreach (var spriteRenderer in spriteRenderers)
            {
                spriteRenderer.sortingLayerName = sortingLayer;
                spriteRenderer.sortingOrder = sortingOrder;
            }
        }

        /// <summary>
        /// Same as the overload above, but each renderer's sortingOrder is left unchanged, and it
        /// can be called as an extension on the GameObject.
        /// </summary>
        public static void SetSortingLayerInHierarchy(this GameObject rootGameObject, string sortingLayer,
            bool includeInActive = false)
        {
            List<SpriteRenderer> spriteRenderers = ListPool<SpriteRenderer>.Get();
            rootGameObject.GetComponentsInChildren(includeInActive, spriteRenderers);
            foreach (var spriteRenderer in spriteRenderers)
            {
                spriteRenderer.sortingLayerName = sortingLayer;
            }
        }
    }
}
