// Temporary stand-in declarations of the engine types that the libs-b stand-ins use, until the
// engine stand-in (branches engine-core and engine-math) lands. Deleted before the final commit.
namespace UnityEngine
{
    using System.Collections;

    public class Object
    {
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class GameObject : Object
    {
        public GameObject(string name)
        {
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)System.Activator.CreateInstance(typeof(T), true);
        }
    }

    public class Component : Object
    {
    }

    public class Behaviour : Component
    {
    }

    public class Coroutine
    {
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return null;
        }
    }
}
