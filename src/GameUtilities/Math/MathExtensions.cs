/*
 * Clamps any comparable value into [min, max]; for example, 15.Clamp(0, 10) gives 10 and -3 gives
 * 0.
 */
using System;

namespace GameUtilities.Math
{
	public static class MathExtensions
	{
		public static T Clamp<T>(this T value, T min, T max)
			where T : IComparable<T>
		{
			return value.CompareTo(min) < 0 ? min : value.CompareTo(max) > 0 ? max : value;
		}
	}
}
