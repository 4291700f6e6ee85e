/*
 * Fires the OnCastStart trigger on a cast's SpellEntity, passing the cast along. It relies on
 * SpellEntity having been set on the VO, as CreateSpellCommand does when it builds the cast.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Entities;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using GameUtilities.Communication.Commands.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Commands
{
    public class SpellCastStartedCommand : ICommand<SpellCastVO>
    {
        public void Execute(SpellCastVO castVo)
        {
            castVo.SpellEntity.FireTrigger(ESpellEffectTriggers.OnCastStart, castVo);
        }
    }
}
