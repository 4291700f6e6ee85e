/*
 * Base for components that configure a prefab instance once it has been instantiated. The
 * GameObject overload finds the component of type T on the instance's root, stores it for
 * GetInstance, and passes it to the typed override. If none is found, it logs an error and skips
 * the override, and GetInstance then returns null.
 */
using Assets.Prefabed.Runtime;
using Galbezo.Scripts.Logger;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.PrefabLinkSetups
{
    public abstract class APrefabInstanceSetup<T> : MonoBehaviour, IPrefabLinkListener
        where T : Component
    {
        private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(IPrefabLinkListener));

        private T componentInstance;

        public T GetInstance()
        {
            return componentInstance;
        }

        public virtual void OnPrefabInstantiated(GameObject instance)
        {
            componentInstance = instance.GetComponent<T>();
            if (componentInstance != null)
                OnPrefabInstantiated(componentInstance);
            else
                LOGGER.LogError("[{0}] Could not find a component of type '{1}' on the root of the prefab '{2}'!",
                    GetType().Name, typeof(T).Name, instance.name);
        }

        protected abstract void OnPrefabInstantiated(T component);
    }
}
