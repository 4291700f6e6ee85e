/*
 * Builds lazy integer arithmetic on values. The operand is read again on every evaluation, so a
 * change in either value shows up in the next result.
 */
using GameUtilities.ModifierAPI.api;

namespace GameUtilities.ModifierAPI.Values.Extensions
{
	public static class IntValueExtensions
	{
		public static IValue<int> Add(this IValue<int> source,
			IValue<int> other)
		{
			return new impl.DelegateModifiedValue<int>(source,
				value => value + other.Value);
		}

		public static IValue<int> AddConstant(this IValue<int> source,
			int constant)
		{
			return new impl.DelegateModifiedValue<int>(source,
				value => value + constant);
		}

		public static IValue<int> Substract(this IValue<int> source,
			IValue<int> other)
		{
			return new impl.DelegateModifiedValue<int>(source,
				value => value - other.Value);
		}

		public static IValue<int> SubstractConstant(this IValue<int> source,
			int constant)
		{
			return new impl.DelegateModifiedValue<int>(source,
				value => value - constant);
		}

		public static IValue<int> Multiply(this IValue<int> source,
			IValue<int> other)
		{
			return new impl.DelegateModifiedValue<int>(source,
				value => value * other.Value);
		}

		public static IValue<int> MultiplyConstant(this IValue<int> source,
			int constant)
		{
			return new impl.DelegateModifiedValue<int>(source,
				value => value * constant);
		}

		public static IValue<int> Divide(this IValue<int> source,
			IValue<int> other)
		{
			return new impl.DelegateModifiedValue<int>(source,
				value =>
				{
					var divisor = other.Value;
					// A zero divisor yields 0 instead of throwing. Integer division truncates
					// toward zero, so 7 by 2 gives 3 and -7 by 2 gives -3.
					return divisor != 0 ? value / divisor : 0;
				});
		}

		public static IValue<int> DivideConstant(this IValue<int> source,
			int constant)
		{
			return new impl.DelegateModifiedValue<int>(source,
				value => constant != 0 ? value / constant : 0);
		}
	}
}
