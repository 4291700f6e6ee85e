/*
 * An identity modifier: Modify returns its input unchanged.
 */
using GameUtilities.ModifierAPI.api;

namespace GameUtilities.ModifierAPI.impl
{
	public class NullModifier<T> : IModifier<T>
	{
		public T Modify(T value)
		{
			return value;
		}
	}
}
