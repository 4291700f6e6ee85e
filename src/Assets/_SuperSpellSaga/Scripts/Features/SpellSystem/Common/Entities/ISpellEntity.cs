/*
 * Declares a spell entity that holds its cast data and receives triggers. Each trigger call also
 * takes its own SpellCastVO, separate from the stored CastVo.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Entities
{
	public interface ISpellEntity
	{
		SpellCastVO CastVo { get; }

		void FireTrigger(ESpellEffectTriggers trigger, SpellCastVO castVo);
	}
}
