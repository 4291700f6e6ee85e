// Temporary declarations of the engine stand-in members that the Photon stand-in needs, until the
// engine-core branch lands. Deleted before the final commit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !ReferenceEquals(a, b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => 0;
        public static T[] FindObjectsOfType<T>() where T : Object => throw new NotImplementedException();
        public static void DontDestroyOnLoad(Object target) => throw new NotImplementedException();
    }

    public class GameObject : Object
    {
        public GameObject(string name) => throw new NotImplementedException();
        public T AddComponent<T>() where T : Component => throw new NotImplementedException();
    }

    public class Component : Object
    {
        public GameObject gameObject => throw new NotImplementedException();
        public T GetComponent<T>() => throw new NotImplementedException();
        public void GetComponents<T>(List<T> results) => throw new NotImplementedException();
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public static class Time
    {
        public static int frameCount => throw new NotImplementedException();
    }

    public static class Debug
    {
        public static void Log(object message) => throw new NotImplementedException();
        public static void LogWarning(object message) => throw new NotImplementedException();
        public static void LogError(object message) => throw new NotImplementedException();
        public static void LogException(Exception exception) => throw new NotImplementedException();
    }
}
