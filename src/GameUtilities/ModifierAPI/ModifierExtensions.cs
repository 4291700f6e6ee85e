/*
 * Fluent helpers that build larger modifier structures from values and modifiers. A raw value
 * becomes a ModifiableValue that carries the given modifiers, several modifiers fold into one
 * composite, and any modifier can be wrapped with a lifetime or made conditional.
 */
using System;
using GameUtilities.ModifierAPI.api;
using GameUtilities.ModifierAPI.impl;

namespace GameUtilities.ModifierAPI
{
	public static class ModifierExtensions
	{
		public static ModifiableValue<T> Modify<T>(this T value, params IModifier<T>[] modifiers)
		{
			var modifiableValue = new ModifiableValue<T>(value);
			foreach (var modifier in modifiers)
			{
				modifiableValue.Modifier.Add(modifier);
			}

			return modifiableValue;
		}

		public static IModifier<T> Combine<T>(this IModifier<T> modifier, params IModifier<T>[] others)
		{
			// Reuses an existing composite, so repeated Combine calls add to one flat list instead
			// of nesting. The passed composite is itself changed and returned.
			var result = modifier as SimpleCompositeModifier<T>;
			if (result == null)
			{
				result = new SimpleCompositeModifier<T>();
				result.Add(modifier);
			}

			foreach (var other in others)
			{
				result.Add(other);
			}

			return result;
		}

		public static IModifier<T> LifeTime<T>(this IModifier<T> modifier, TimeSpan lifeTime)
		{
			return new TimedModifier<T>(modifier, lifeTime);
		}

		public static IModifier<T> If<T>(this IModifier<T> modifier, IValue<bool> condition)
		{
			// The condition is read on every Modify call, not once at creation; when it is false,
			// the value passes through unchanged.
			return new DelegatedModifier<T>(value => condition.Value ? modifier.Modify(value) : value);
		}

		public static IModifier<T> If<T>(this IModifier<T> modifier, Func<T, bool> condition)
		{
			// This overload tests the incoming value itself, so a modifier can apply only to
			// values it accepts.
			return new DelegatedModifier<T>(value => condition(value) ? modifier.Modify(value) : value);
		}

		public static IModifier<T> If<T>(this IModifier<T> modifier, Func<bool> condition)
		{
			return new DelegatedModifier<T>(value => condition() ? modifier.Modify(value) : value);
		}
	}
}
