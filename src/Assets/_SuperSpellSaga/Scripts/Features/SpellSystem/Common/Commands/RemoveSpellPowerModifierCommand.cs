/*
 * Removes a spell power modifier from a player through the injected SpellPowerModifierModel. It
 * reverses AddSpellPowerModifierCommand with the same player and modifier arguments.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Commands.api;
using GameUtilities.ModifierAPI.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Commands
{
    public class RemoveSpellPowerModifierCommand : ICommand<SuperSpellPlayer, IModifier<ObscuredInt>>
    {
        private readonly SpellPowerModifierModel model;

        public RemoveSpellPowerModifierCommand(SpellPowerModifierModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// Removal is keyed by the IModifier instance passed in, together with the player.
        /// </summary>
        public void Execute(SuperSpellPlayer player, IModifier<ObscuredInt> modifier)
        {
            model.RemoveModifier(player, modifier);
        }
    }
}
