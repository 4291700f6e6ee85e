/*
 * Combines boolean values lazily. Each result is a decorator that recomputes from its inputs every
 * time its Value is read.
 */
using GameUtilities.ModifierAPI.api;

namespace GameUtilities.ModifierAPI.Values.Extensions
{
	public static class BoolValueExtensions
	{
		public static IValue<bool> And(this IValue<bool> source, IValue<bool> other)
		{
			// The && short-circuits, so other is not read while source is false.
			return new impl.DelegateModifiedValue<bool>(source,
				value => value && other.Value);
		}

		public static IValue<bool> Or(this IValue<bool> source, IValue<bool> other)
		{
			return new impl.DelegateModifiedValue<bool>(source,
				value => value || other.Value);
		}

		public static IValue<bool> Each(this IValue<bool> source,
			params IValue<bool>[] others)
		{
			impl.DelegateModifiedValue<bool>.GetValueDelegate operationDelegate =
				value =>
				{
					foreach (var other in others)
					{
						// Unlike And, &= does not short-circuit, so every other value is read;
						// with no others the source value passes through unchanged.
						value &= other.Value;
					}

					return value;
				};

			return new impl.DelegateModifiedValue<bool>(source, operationDelegate);
		}
	}
}
