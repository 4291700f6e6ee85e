/*
 * Wraps comparable values in decorators that bound the source value each time it is read.
 */
using GameUtilities.Math;
using GameUtilities.ModifierAPI.api;

namespace GameUtilities.ModifierAPI.Values.Extensions
{
	public static class IValueExtensions
	{
		public static IValue<T> Clamp<T>(this IValue<T> source,
			T minimum, T maximum)
			where T : System.IComparable<T>
		{
			// The bounds are captured when the wrapper is made and cannot change afterwards.
			return new impl.DelegateModifiedValue<T>(source,
				value => MathExtensions.Clamp(value, minimum, maximum));
		}

		public static IValue<T> Max<T>(this IValue<T> source,
			T maximum)
			where T : System.IComparable<T>
		{
			return new impl.DelegateModifiedValue<T>(source,
				value => (value).CompareTo(maximum) < 0 ? maximum : value);
		}


		public static IValue<T> Min<T>(this IValue<T> source,
			T minimum)
			where T : System.IComparable<T>
		{
			return new impl.DelegateModifiedValue<T>(source,
				value => (value).CompareTo(minimum) > 0 ? minimum : value);
		}
	}
}
