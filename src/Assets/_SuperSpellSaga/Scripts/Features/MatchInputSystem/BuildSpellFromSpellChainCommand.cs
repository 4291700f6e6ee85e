/*
 * Turns a finished spell chain into a spell. It first dispatches CreateSpellSignal with the chain
 * while its entries still exist, then destroys each entry in the chain. All destructions share one
 * event object tagged as a Cast by the chain's owner, carrying the mana type of the chain's first
 * entry only. Finally it requests a grid update after all destructions are dispatched.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;

using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem
{
    public class BuildSpellFromSpellChainCommand : ICommand<ISpellChain>
    {
        public void Execute(ISpellChain spellChain)
        {
            GlobalContext.GetSignal<CreateSpellSignal>().Dispatch(spellChain);

            var destroyEventVo = new GridEntryDestroyEventVO(EDestructionSources.Cast,
                spellChain.Owner, spellChain.First.Attachment.ManaType);

            foreach (IGridEntry gridEntry in spellChain.Entries)
            {
                GlobalContext.GetSignal<DestroyGridEntrySignal>().Dispatch(gridEntry, destroyEventVo);
            }

            GlobalContext.GetSignal<UpdateGridsSignal>().Dispatch();
        }
    }
}
