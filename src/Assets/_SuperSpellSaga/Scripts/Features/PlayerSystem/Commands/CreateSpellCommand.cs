/*
 * Turns a chain of grid entries into a queued spell cast, but only when the chain's first entry
 * carries a SpellEntryAttachment. It asks global services for the cast turn, the cast ticks and
 * the spell power. It then builds a SpellCastVO and attaches a SpellEntity holding the effect
 * entries of the spell's sequence. Next it calls OnConsumed on the attachment of every entry in
 * the chain. Finally it dispatches SpellCreatedSignal with the chain and AddSpellToCastQeueSignal
 * with the cast.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Entities;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Commands
{
    public class CreateSpellCommand : ICommand<ISpellChain>
    {
        public void Execute(ISpellChain spellChain)
        {
            // The "as" cast gives null for any other attachment type, so chains that don't start
            // with a spell entry create nothing and dispatch no signals.
            var spellAttachment = spellChain.First.Attachment as SpellEntryAttachment;
            if (spellAttachment != null)
            {
                // The next free turn is looked up for the chain's owner, so two chains from the
                // same player can get different cast turns.
                ObscuredInt castTurn = GlobalContext.GetService<MatchCastService>()
                                                    .GetNextAvailableCastTurn(spellChain.Owner);
                ObscuredInt castTicks = GlobalContext.GetService<SpellDurationService>()
                                                     .GetCastTicks(spellAttachment.Spell.SpellDefinition.CastSpeed);
                var calculationService = GlobalContext.GetService<SpellCalculationService>();
                var spellPower = calculationService.GetSpellPower(spellChain);

                SpellCastVO castedSpell = new SpellCastVO(spellAttachment.Spell,
                                                          spellChain.Owner,
                                                          castTurn,
                                                          castTicks,
                                                          spellPower, spellChain.ChainLength);
                SpellSequenceDefinition spellSequence = GlobalContext.GetService<SpellEffectService>()
                                                                     .GetSequence(spellAttachment.Spell.SpellDefinition);
                var spellEntity = new SpellEntity(castedSpell, spellSequence.EffectEntries);
                // The VO and entity point at each other, and this must be set before the cast is
                // dispatched. SpellCastStartedCommand reaches the entity through
                // castVo.SpellEntity to fire OnCastStart.
                castedSpell.SpellEntity = spellEntity;

                //notify 
                foreach (IGridEntry entry in spellChain.Entries)
                {
                    // Each consumed entry is told about the finished cast before either signal
                    // goes out.
                    entry.Attachment.InteractionEventDispatcher.OnConsumed(castedSpell);
                }

                GlobalContext.GetSignal<SpellCreatedSignal>().Dispatch(spellChain);
                GlobalContext.GetSignal<AddSpellToCastQeueSignal>().Dispatch(castedSpell);
            }
        }
    }
}
