/*
 * Registers a heal effect modifier for a player with the injected HealEffectModifierModel. It
 * accepts any AHealEffectModifier subtype and forwards it unchanged.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.HealEffectModifiers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.impl;
using GameUtilities.Communication.Commands.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Commands
{
    public class AddHealEffectModifierCommand : ICommand<SuperSpellPlayer, AHealEffectModifier>
    {
        private readonly HealEffectModifierModel model;

        public AddHealEffectModifierCommand(HealEffectModifierModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// RemoveHealModifierCommand calls RemoveModifier on the same model with the same pair to
        /// take the modifier away.
        /// </summary>
        public void Execute(SuperSpellPlayer player, AHealEffectModifier modifier)
        {
            model.AddModifier(player, modifier);
        }
    }
}
