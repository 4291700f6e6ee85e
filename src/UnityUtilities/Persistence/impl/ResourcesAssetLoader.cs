/*
 * Loads assets by path from Resources folders; a path with no matching asset of type T returns
 * null.
 */
using UnityEngine;
using UnityUtilities.Persistence.api;

namespace UnityUtilities.Persistence.impl
{
    public class ResourcesAssetLoader : IAssetLoader
    {
        public T LoadAsset<T>(string path) where T : Object
        {
            return Resources.Load<T>(path);
        }
    }
}
