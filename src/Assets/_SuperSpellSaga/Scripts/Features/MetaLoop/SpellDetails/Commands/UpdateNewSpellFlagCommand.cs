/*
 * Stores a spell's new flag in SpellDatabaseService, then dispatches NewSpellFlagUpdatedSignal
 * with the same spell and flag.
 */
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellDetails.Signals;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellDetails.Commands
{
    public class UpdateNewSpellFlagCommand : ICommand<SpellVO, bool>
    {
        public void Execute(SpellVO spell, bool isNew)
        {
            GlobalContext.GetService<SpellDatabaseService>().SetNewSpell(spell, isNew);
            // Dispatching after the store means listeners that read the database see the updated
            // flag.
            GlobalContext.GetSignal<NewSpellFlagUpdatedSignal>().Dispatch(spell, isNew);
        }
    }
}
