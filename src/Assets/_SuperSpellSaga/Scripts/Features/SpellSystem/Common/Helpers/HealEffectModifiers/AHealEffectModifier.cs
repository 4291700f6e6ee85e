/*
 * Abstract base that groups heal-effect modifiers under the integer modifier interface.
 */
using GameUtilities.ModifierAPI.api;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.HealEffectModifiers
{
	public abstract class AHealEffectModifier : IModifier<ObscuredInt>
	{
		public abstract ObscuredInt Modify( ObscuredInt value );
	}
}
