/*
 * Appends a cast to its caster's PlayerCastQueue, held in the injected MatchCastModel. It then
 * dispatches PlayerCastQueueUpdatedSignal with the caster, so the queue has already changed when
 * listeners run.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Commands
{
    public class AddSpellToCastQueueCommand : ICommand<SpellCastVO>
    {
        private readonly MatchCastModel castModel;

        public AddSpellToCastQueueCommand(MatchCastModel castModel)
        {
            this.castModel = castModel;
        }

        public void Execute(SpellCastVO spell)
        {
            // The queue is chosen by spell.Caster, so each player's casts stay in their own queue.
            PlayerCastQueue queue = castModel.GetSpellQueue(spell.Caster);
            queue.Enqueue(spell);

            GlobalContext.GetSignal<PlayerCastQueueUpdatedSignal>().Dispatch(spell.Caster);
        }
    }
}
