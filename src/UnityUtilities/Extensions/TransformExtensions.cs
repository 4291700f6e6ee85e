/*
 * Destroys the GameObject of every direct child. The children are first gathered into a pooled
 * list, which is handed back afterwards, and Unity defers each destruction to the end of the
 * frame.
 */
using System.Collections.Generic;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using UnityEngine;

namespace UnityUtilities.Extensions
{
    public static class TransformExtensions
    {
        public static void DestroyChildren(this Transform transform)
        {
            List<Transform> children = ListPool<Transform>.Get();
            for (int i = 0; i < transform.childCount; i++)
            {
                children.Add(transform.GetChild(i));
            }
            foreach (Transform child in children)
            {
                GameObject.Destroy(child.gameObject);
            }
            children.Pool();
        }
    }
}
