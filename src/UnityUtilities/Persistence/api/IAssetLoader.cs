using UnityEngine;

namespace UnityUtilities.Persistence.api
{
    /// <summary>
    /// Loads assets by path.
    /// </summary>
    public interface IAssetLoader
    {
        T LoadAsset<T>(string path) where T : Object;
    }
}
