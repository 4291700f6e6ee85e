/*
 * Asset that pairs event ids with Adjust event tokens and turns them into a lookup dictionary. If
 * an id repeats, the later token wins, because the indexer overwrites the earlier entry.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Galbezo.Tracking.Adjust
{
    public class EventTokenMap : ScriptableObject {
        public MappedEventToken[] eventTokens;

        public Dictionary<string, string> GetDictionary() {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            for (int i = 0; i < eventTokens.Length; i++) {
                dict[eventTokens[i].id] = eventTokens[i].adjustEventToken;
            }
            return dict;
        }

        [System.Serializable]
        public class MappedEventToken {
            public string id;
            public string adjustEventToken;
        }
    }
}
