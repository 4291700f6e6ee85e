/*
 * Adds an IModifier over ObscuredInt values to a player's spell power through the injected
 * SpellPowerModifierModel. The command only forwards the player and the modifier.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Commands.api;
using GameUtilities.ModifierAPI.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Commands
{
    public class AddSpellPowerModifierCommand : ICommand<SuperSpellPlayer, IModifier<ObscuredInt>>
    {
        private readonly SpellPowerModifierModel model;

        public AddSpellPowerModifierCommand(SpellPowerModifierModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// RemoveSpellPowerModifierCommand is the matching removal and calls RemoveModifier on the
        /// same model type.
        /// </summary>
        public void Execute(SuperSpellPlayer player, IModifier<ObscuredInt> modifier)
        {
            model.AddModifier(player, modifier);
        }
    }
}
