/*
 * Declares read access to active spells: for one player, a presence check and a single
 * ActiveSpell; for all players, a sequence.
 */
using System.Collections.Generic;

using GameUtilities.Communication.Models.api;

using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models
{
	public interface IActiveSpellEffectModel : IModel
	{
		bool HasActiveSpellEffect(SuperSpellPlayer player);

		ActiveSpell GetActiveEffect(SuperSpellPlayer player);
		IEnumerable<ActiveSpell> GetActiveSpellEffects();
	}
}
