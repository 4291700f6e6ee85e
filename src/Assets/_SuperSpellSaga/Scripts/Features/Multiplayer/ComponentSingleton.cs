/*
 * Gives lazy, per-type access to a single scene component. Get returns the cached instance, or
 * else finds one in the scene, or else creates a new GameObject named after the type and adds the
 * component. It can optionally mark the object to survive scene loads.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer
{
    public static class ComponentSingleton<T> where T : Component
    {
        private static T instance;
        
        public static bool DontDestroyOnLoad { get; set; }

        public static T Get()
        {
            // Unity's null check is also true for a destroyed component, so after a scene unload a
            // later call finds or creates a fresh one.
            if (instance == null)
            {
                instance = Object.FindObjectOfType<T>();
                if (instance == null)
                {
                    instance = new GameObject($"[{typeof(T).Name}]").AddComponent<T>();
                }

                // Applied only when a new instance is cached, so changing the flag later does not
                // affect an existing instance.
                if (DontDestroyOnLoad)
                {
                    Object.DontDestroyOnLoad(instance.gameObject);
                }
            }
            
            return instance;
        }

        public static void Dispose()
        {
            if (instance != null)
            {
                Object.Destroy(instance.gameObject);
            }
        }

        public static void Ensure(bool dontDestroyOnLoad)
        {
            DontDestroyOnLoad = dontDestroyOnLoad;
            Get();
        }
    }
}
