/*
 * Handles a spell cast by writing the spell's name to the match log and then firing the OnCast
 * trigger on the cast's spell entity with the cast data.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Commands
{
    public class ActivateSpellCommand : ICommand<SpellCastVO>
    {
        public void Execute(SpellCastVO data)
        {
            GlobalContext.GetService<MatchLogger>().Log("[ActivateSpellCommand] Activating spell: {0}", data.Spell.Description.Name);

            data.SpellEntity.FireTrigger(ESpellEffectTriggers.OnCast, data);
        }
    }
}
