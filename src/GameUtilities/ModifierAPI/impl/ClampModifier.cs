/*
 * Limits a value to the public Minimum and Maximum through Clamp. Changing the bounds later
 * affects the next Modify call.
 */
using System;
using GameUtilities.Math;
using GameUtilities.ModifierAPI.api;

namespace GameUtilities.ModifierAPI.impl
{
	public class ClampModifier<T> : IModifier<T> where T : IComparable<T>
	{
		public T Minimum;
		public T Maximum;

		public ClampModifier(T minimum, T maximum)
		{
			Minimum = minimum;
			Maximum = maximum;
		}

		public T Modify(T value)
		{
			return value.Clamp(Minimum, Maximum);
		}
	}
}
