// Stand-in for the Unity engine's AndroidJavaClass: a handle on a Java class of the Android runtime.
// This host has no Java runtime, so a static call reports that it is not supported.
using System;

namespace UnityEngine
{
    public class AndroidJavaClass : IDisposable
    {
        private readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            throw new NotSupportedException("No Java runtime on this host to call " + className + "." + methodName);
        }

        public void Dispose()
        {
        }
    }
}
