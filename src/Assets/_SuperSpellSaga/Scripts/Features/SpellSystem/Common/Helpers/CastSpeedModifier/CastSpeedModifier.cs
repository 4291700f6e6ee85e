/*
 * Cast speed modifier that adds a fixed amount to the value, so a negative amount lowers it (for
 * example, 10 with -3 gives 7).
 */
using GameUtilities.ModifierAPI.api;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.CastSpeedModifier
{
	public class CastSpeedModifier : IModifier<ObscuredInt>
	{
		private readonly ObscuredInt modifier;

		public CastSpeedModifier( ObscuredInt modifier )
		{
			this.modifier = modifier;
		}

		public ObscuredInt Modify( ObscuredInt value )
		{
			return value + modifier;
		}
	}
}
