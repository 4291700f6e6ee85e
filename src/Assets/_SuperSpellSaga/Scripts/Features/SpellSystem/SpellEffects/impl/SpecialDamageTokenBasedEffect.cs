/*
 * Computes damage from how many matching tokens sit on the target's grid. A per-token amount,
 * scaled by spell level, is multiplied by that count.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.EffectImpl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    public class SpecialDamageTokenBasedEffect : DamageSpellEffect
    {
        private ObscuredInt damagePerToken;
        private TokenDefinition token;

        public SpecialDamageTokenBasedEffect(ObscuredInt damagePerToken, TokenDefinition token)
        {
            this.damagePerToken = damagePerToken;
            this.token = token;
        }

        protected override ObscuredInt CalculateDamage(SpellCastVO castVo, SpellCastTargetVO targetVo)
        {
            // Scaled through SpellDefinition.GetCalculatedPower with the cast's spell level, once
            // per target calculation.
            ObscuredInt calculatedPower = SpellDefinition.GetCalculatedPower(castVo.SpellLevel, damagePerToken);
            ObscuredInt amountOfTokens = 0;
            // The target's grid is counted, not the caster's.
            List<GridEntry> entries = GlobalContext.GetModel<IGridModel>().GetGrid(targetVo.Player).GetEntries();
            foreach (var gridEntry in entries)
            {
                // Entries with no attachment or a non-token attachment give null here and are
                // skipped.
                TokenEntryAttachment attachment = gridEntry.Attachment as TokenEntryAttachment;
                if (attachment != null)
                {
                    // Tokens match by Id, so any definition that shares the configured token's Id
                    // counts.
                    if (attachment.Definition.Id == token.Id)
                    {
                        ++amountOfTokens;
                    }
                }
            }

            // Example: a calculated power of 3 and four matching tokens give 12; no tokens give 0.
            return calculatedPower * amountOfTokens;
        }
    }
}
