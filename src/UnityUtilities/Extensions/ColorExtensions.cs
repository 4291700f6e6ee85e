/*
 * Formats a color as #RRGGBB, truncating each channel: 0.5 gives 127, printed as 7F. Alpha is
 * dropped.
 */
using UnityEngine;

namespace UnityUtilities.Extensions
{
    public static class ColorExtensions
    {
        public static string ToHexString(this Color color)
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}", (int)(color.r * 255f), (int)(color.g * 255f), (int)(color.b * 255f));
        }
    }
}
