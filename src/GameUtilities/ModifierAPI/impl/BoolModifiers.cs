/*
 * Builds bool modifiers that AND or OR the incoming value with a fixed operand captured at
 * creation; for example, And(false) turns every input into false.
 */
using GameUtilities.ModifierAPI.api;

namespace GameUtilities.ModifierAPI.impl
{
	public static class BoolModifiers
	{
		public static IModifier<bool> And(bool modifier)
		{
			return new DelegatedModifier<bool>(value => value && modifier);
		}

		public static IModifier<bool> Or(bool modifier)
		{
			return new DelegatedModifier<bool>(value => value || modifier);
		}
	}
}
