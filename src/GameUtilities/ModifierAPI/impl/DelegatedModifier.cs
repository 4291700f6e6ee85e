/*
 * Adapts a delegate to the modifier interface.
 */
using System;
using GameUtilities.ModifierAPI.api;

namespace GameUtilities.ModifierAPI.impl
{
	public class DelegatedModifier<T> : IModifier<T>
	{
		private readonly ModifierDelegate modifierDelegate;

		public DelegatedModifier(ModifierDelegate modifierDelegate)
		{
			// A null delegate is rejected here, which lets Modify invoke it without checking.
			if (modifierDelegate == null)
			{
				throw new ArgumentException("The modifier delegate can not be null!", "modifierDelegate");
			}
			this.modifierDelegate = modifierDelegate;
		}

		public T Modify(T value)
		{
			return modifierDelegate.Invoke(value);
		}

		public delegate T ModifierDelegate(T value);
	}
}
