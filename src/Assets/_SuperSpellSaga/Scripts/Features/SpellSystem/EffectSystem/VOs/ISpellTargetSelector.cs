/*
 * Declares a selector that writes the chosen targets into a list supplied by the caller instead of
 * returning a new one.
 */
using System.Collections.Generic;

using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs
{
	public interface ISpellTargetSelector
	{
		void SelectTargets(SpellCastVO castData, List<SuperSpellPlayer> targetList);
	}
}
