// Stand-in for the AdvancedInspector editor extension's RangeInt: a serialized pair of int bounds.
using System;

namespace AdvancedInspector
{
    /// <summary>
    /// An int range from min to max.
    /// </summary>
    [Serializable]
    public struct RangeInt
    {
        public int min;
        public int max;

        public RangeInt(int min, int max)
        {
            this.min = min;
            this.max = max;
        }
    }
}
