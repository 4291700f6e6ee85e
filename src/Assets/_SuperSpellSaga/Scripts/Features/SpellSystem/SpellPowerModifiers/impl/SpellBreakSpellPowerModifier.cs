/*
 * Spell power modifier bound to one spell entry attachment. It multiplies the chain total when
 * that attachment starts the chain and the opponent chosen by PlayerService.GetRandomOpponent for
 * the chain owner has an active spell effect. Both the service and IActiveSpellEffectModel come
 * from GlobalContext at call time, so they must be registered before totals are computed. The
 * per-spell step returns power unchanged.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.api;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.impl
{
    public class SpellBreakSpellPowerModifier : ISpellPowerModifier
    {
        private readonly SpellEntryAttachment spellEntryAttachment;
        private readonly ObscuredInt modifier;

        public SpellBreakSpellPowerModifier(SpellEntryAttachment spellEntryAttachment, ObscuredInt modifier)
        {
            this.modifier = modifier;
            this.spellEntryAttachment = spellEntryAttachment;
        }

        public ObscuredInt ModifySpellPower(ISpellChain spellChain, ObscuredInt spellPower)
        {
            return spellPower;
        }

        public ObscuredInt ModifyTotalSpellPower(ISpellChain spellChain, ObscuredInt totalSpellPower, ObscuredInt unmodifiedTotalSpellPower)
        {
            // Chains started by any other attachment fall through with their total unchanged.
            if (spellChain.First.Attachment == spellEntryAttachment)
            {
                SuperSpellPlayer targetPlayer = GlobalContext.GetService<PlayerService>().GetRandomOpponent(spellChain.Owner);

                if(GlobalContext.GetModel<IActiveSpellEffectModel>().HasActiveSpellEffect(targetPlayer))
                {
                    if (spellChain.First.Attachment is SpellEntryAttachment)
                    {
                        // Example: a modifier of 3 turns a total of 15 into 45.
                        return totalSpellPower * modifier;
                    }
                }
            }

            return totalSpellPower;
        }
    }
}
