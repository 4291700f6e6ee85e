// Stand-in for the native plugins' cloud key-value store: not available in this build. Nothing is
// stored (reads answer null, writes are dropped) and a synchronise reports failure on a later
// frame.
namespace VoxelBusters.NativePlugins
{
    using System;

    public class CloudServices
    {
        internal CloudServices()
        {
        }

        public static event Action<bool> KeyValueStoreDidSynchroniseEvent;

        /// <summary>
        /// The store never changes from outside, so this is never raised and its handlers are not kept.
        /// </summary>
        public static event Action<eCloudDataStoreValueChangeReason, string[]> KeyValueStoreDidChangeExternallyEvent
        {
            add
            {
            }
            remove
            {
            }
        }

        public void Initialise()
        {
        }

        public void Synchronise()
        {
            UnityEngine.StandIn.Host.RunNextFrame(() => KeyValueStoreDidSynchroniseEvent?.Invoke(false));
        }

        public string GetString(string key)
        {
            return null;
        }

        public void SetString(string key, string value)
        {
        }
    }
}
