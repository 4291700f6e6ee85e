using UnityEngine;

namespace Assets.Prefabed.Runtime
{
    /// <summary>
    /// A component on a prefab link's object that is told when the link has created its copy.
    /// </summary>
    public interface IPrefabLinkListener
    {
        void OnPrefabInstantiated(GameObject instance);
    }
}
