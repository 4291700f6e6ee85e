/*
 * Applies each modifier from GetModifiers in turn, feeding each result into the next. An empty
 * sequence returns the value unchanged.
 */
using System.Collections.Generic;
using GameUtilities.ModifierAPI.api;

namespace GameUtilities.ModifierAPI.impl
{
	public abstract class ACompositeModifier<T> : IModifier<T>
	{
		protected abstract IEnumerable<IModifier<T>> GetModifiers();

		public T Modify(T value)
		{
			var modifiers = GetModifiers();
			foreach (var modifier in modifiers)
			{
				value = modifier.Modify(value);
			}

			return value;
		}
	}
}
