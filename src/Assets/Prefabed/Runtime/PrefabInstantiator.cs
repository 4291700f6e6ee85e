/*
 * Wraps Object.Instantiate so that a cloned prefab also resolves the links nested inside it. After
 * cloning, it creates the instances of all PrefabLink components under the copy, then has each
 * PrefabLinker assign its bound fields. The four overloads differ only in whether a parent is
 * given and whether a GameObject or a component is returned.
 */
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using Assets.Source.Prefabed;
using UnityEngine;

namespace Assets.Prefabed.Runtime
{
    public static class PrefabInstantiator
    {
        public static GameObject Instantiate(GameObject prefab)
        {
            var instance = Object.Instantiate(prefab);
            PostContruct(instance);
            return instance;
        }

        public static GameObject Instantiate(GameObject prefab, Transform parent, bool worldPositionStays)
        {
            var instance = Object.Instantiate(prefab, parent, worldPositionStays);
            PostContruct(instance);
            return instance;
        }

        public static T Instantiate<T>(T prefab) where T : Component
        {
            var instance = Object.Instantiate(prefab);
            PostContruct(instance.gameObject);
            return instance;
        }

        public static T Instantiate<T>(T prefab, Transform parent, bool worldPositionStays = false) where T : Component
        {
            var instance = Object.Instantiate(prefab, parent, worldPositionStays);
            PostContruct(instance.gameObject);
            return instance;
        }

        /// <summary>
        /// Inactive children are included (true), so links on inactive objects, whose Awake has not
        /// run, are resolved now. The once-only check in PrefabLink.Instantiate and the hasBinded
        /// flag in PrefabLinker keep their later Awake calls from repeating this work. Both lists
        /// are taken from a pool and returned to it after use.
        /// </summary>
        private static void PostContruct(GameObject instance)
        {
            var links = ListPool<PrefabLink>.Get();
            instance.GetComponentsInChildren(true, links);
            foreach (var link in links)
            {
                link.Instantiate();
            }
            ListPool<PrefabLink>.Pool(links);

            var linkers = ListPool<PrefabLinker>.Get();
            instance.GetComponentsInChildren(true, linkers);
            foreach (var linker in linkers)
            {
                linker.BindPrefabs();
            }
            ListPool<PrefabLinker>.Pool(linkers);
        }
    }
}
