// Stand-in for the AdvancedInspector editor extension's RangeFloat: a serialized pair of float
// bounds.
using System;

namespace AdvancedInspector
{
    /// <summary>
    /// A float range from min to max.
    /// </summary>
    [Serializable]
    public struct RangeFloat
    {
        public float min;
        public float max;

        public RangeFloat(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }
}
