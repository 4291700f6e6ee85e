// Stand-in for the AdvancedInspector editor extension's RangeValue attribute: marks a range field
// with the bounds the inspector lets it take. Only the editor reads it, so the bounds are not kept.
using System;

namespace AdvancedInspector
{
    /// <summary>
    /// The lowest and highest value that the inspector offers for a RangeInt or RangeFloat field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class RangeValueAttribute : Attribute
    {
        public RangeValueAttribute(float min, float max)
        {
        }
    }
}
