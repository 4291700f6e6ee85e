// Stand-in for the Unity engine's SortingLayer: the sorting layers by name; "Default" has id 0 and every other name gets its own id the first time it is asked for.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct SortingLayer
    {
        private static readonly List<string> s_Names = new List<string> { "Default" };

        public static int NameToID(string name)
        {
            int index = s_Names.IndexOf(name ?? string.Empty);
            if (index < 0)
            {
                s_Names.Add(name ?? string.Empty);
                index = s_Names.Count - 1;
            }
            return index;
        }

        public static string IDToName(int id)
        {
            return id >= 0 && id < s_Names.Count ? s_Names[id] : string.Empty;
        }
    }
}
