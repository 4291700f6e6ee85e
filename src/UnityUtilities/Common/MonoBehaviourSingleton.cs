/*
 * Generic base for components meant to exist once. Instance returns the registered component,
 * finding one in the loaded scenes or creating a new GameObject to host it when none exists. Awake
 * registers the first instance and destroys later duplicate components, and subclasses put their
 * setup in OnAwake, which runs only for the registered instance.
 */
using UnityEngine;

namespace UnityUtilities.Common
{
    public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviourSingleton<T>
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                EnsureInstance();
                return instance;
            }
        }

        public static bool Exists => instance != null;
        
        /// <summary>
        /// Lookup order is the cached reference, then any loaded object of type T, then a new
        /// GameObject named after the type, for example "[AudioManager]". AddComponent runs Awake,
        /// which already registers the new component.
        /// </summary>
        private static void EnsureInstance()
        {
            if (instance != null)
                return;

            instance = FindObjectOfType<T>();
            if (instance == null)
            {
                var go = new GameObject($"[{typeof(T).Name}]");
                instance = go.AddComponent<T>();
            }
        }

        /// <summary>
        /// Override this to return false so the instance stays bound to its scene instead of
        /// surviving scene loads.
        /// </summary>
        protected virtual bool IsSceneIndependent => true;
        private void Awake()
        {
            if (instance == null || instance == this)
            {
                instance = (T) this;

                if (IsSceneIndependent)
                {
                    DontDestroyOnLoad(gameObject);
                }

                OnAwake();
            }
            else
            {
                // Only the duplicate component is destroyed; its GameObject and any other
                // components on it remain.
                Destroy(this);
            }
        }

        protected virtual void OnAwake()
        {
        }
    }
}
