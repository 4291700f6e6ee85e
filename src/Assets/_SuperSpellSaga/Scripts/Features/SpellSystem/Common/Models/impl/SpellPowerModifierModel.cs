/*
 * Implements the spell power modifier contract by forwarding to the GetModifier it inherits from
 * AbstractModifierModel, typed on IModifier<ObscuredInt>.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.api;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.ModifierAPI.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.impl
{
	public class SpellPowerModifierModel : AbstractModifierModel<IModifier<ObscuredInt>>, ISpellPowerModifierModel
	{
		/// <summary>
		/// The explicit implementation is reached only through the interface, as in
		/// GlobalContext.GetModel&lt;ISpellPowerModifierModel&gt;().
		/// </summary>
		ObscuredInt ISpellPowerModifierModel.GetModifier(SuperSpellPlayer player, ObscuredInt value)
		{
			return GetModifier(player, value);
		}
	}
}
