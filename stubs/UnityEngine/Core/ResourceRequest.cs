// Stand-in for the Unity engine's ResourceRequest: an asynchronous Resources load, done on the next frame.
using System;

namespace UnityEngine
{
    public class ResourceRequest : AsyncOperation
    {
        private readonly Func<Object> load;
        private Object loaded;

        internal ResourceRequest(Func<Object> load) : base(null, false)
        {
            this.load = load;
        }

        public Object asset => loaded;

        internal override void Finish()
        {
            loaded = load();
        }
    }
}
