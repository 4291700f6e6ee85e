// Stand-in for the multiplayer service client's Hashtable (ExitGames.Client.Photon): the key/value
// table that room and player properties travel in. Reading a missing key gives null.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
        /// <summary>The value under the key, or null when the key is missing.</summary>
        public new object this[object key]
        {
            get => TryGetValue(key, out var value) ? value : null;
            set => base[key] = value;
        }

        /// <summary>
        /// Copies the entries of <paramref name="changes"/> into this table; a null value removes its key,
        /// as property updates do.
        /// </summary>
        internal void Merge(Hashtable changes)
        {
            if (changes == null)
            {
                return;
            }

            foreach (var entry in changes)
            {
                if (entry.Value == null)
                {
                    Remove(entry.Key);
                }
                else
                {
                    base[entry.Key] = entry.Value;
                }
            }
        }
    }
}
