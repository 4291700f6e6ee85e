/*
 * Re-validates in-progress spell chains after the grid changes. For each player marked as building
 * a spell, the current chain is checked against the model's current rule set, with false as the
 * second argument. A chain that no longer passes has each entry told it was removed, then is
 * replaced by a new empty chain owned by that player. Players not building a spell are left alone.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.InputRules;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;

using CodeStage.AntiCheat.ObscuredTypes;

using GameUtilities.Communication.Commands.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Commands
{
    public class HandleSpellBuildGridChangeCommand : ICommand
    {
        private readonly MatchPlayerInputModel model;

        public HandleSpellBuildGridChangeCommand(MatchPlayerInputModel model)
        {
            this.model = model;
        }

        public void Execute()
        {
            foreach (var playerInputState in model.InputStates)
            {
                PlayerInputState inputState = playerInputState.Value;
                if (inputState.IsBuildingSpell)
                {
                    SpellChain spellChain = inputState.CurrentSpellChain;

                    if (!model.SpellChainRuleSet.IsSpellChainValid(spellChain, false))
                    {
                        foreach (var entry in spellChain.Entries)
                        {
                            entry.Attachment.InteractionEventDispatcher.OnRemovedFromSpellChain();
                        }
                        // The chain is replaced rather than emptied in place, and the owner comes
                        // from the dictionary key of this input state.
                        inputState.CurrentSpellChain = new SpellChain(playerInputState.Key);
                    }
                }
            }
        }
    }
}
