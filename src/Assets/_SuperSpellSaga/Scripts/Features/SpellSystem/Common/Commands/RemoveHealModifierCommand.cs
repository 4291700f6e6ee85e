/*
 * Removes a heal effect modifier from a player by calling RemoveModifier on the injected
 * HealEffectModifierModel. It reverses AddHealEffectModifierCommand.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.HealEffectModifiers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.impl;
using GameUtilities.Communication.Commands.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Commands
{
    public class RemoveHealModifierCommand : ICommand<SuperSpellPlayer, AHealEffectModifier>
    {
        private readonly HealEffectModifierModel model;

        public RemoveHealModifierCommand(HealEffectModifierModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// Any AHealEffectModifier subtype is accepted and handed to the model without being
        /// changed.
        /// </summary>
        public void Execute(SuperSpellPlayer player, AHealEffectModifier modifier)
        {
            model.RemoveModifier(player, modifier);
        }
    }
}
