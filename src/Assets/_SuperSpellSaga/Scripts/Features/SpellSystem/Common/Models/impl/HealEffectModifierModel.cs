/*
 * Per-player heal modifier store. Its type argument is the general modifier interface, so any
 * integer modifier can be added, not only AHealEffectModifier subclasses.
 */
using GameUtilities.ModifierAPI.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.HealEffectModifiers;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Models.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.impl
{
	public class HealEffectModifierModel : AbstractModifierModel<IModifier<ObscuredInt>>, IHealEffectModifierModel, IModel
	{
		ObscuredInt IHealEffectModifierModel.GetModifier(SuperSpellPlayer player, ObscuredInt value)
		{
			return GetModifier( player, value );
		}
	}
}
