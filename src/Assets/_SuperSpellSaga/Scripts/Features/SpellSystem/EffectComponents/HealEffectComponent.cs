/*
 * Applies a heal after the global heal modifier model has adjusted it. A negative adjusted value
 * turns the heal into damage dealt through DamageEffectComponent. Returns whether anything was
 * applied.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectComponents
{
    public class HealEffectComponent
    {
        public HealEffectComponent()
        {
        }

        public bool Execute(SuperSpellPlayer target, ObscuredInt healAmount, SpellCastVO castVo)
        {
            ObscuredInt calculatedHeal = GlobalContext.GetModel<IHealEffectModifierModel>().GetModifier(target, healAmount);

            // Heal
            if (calculatedHeal >= 0)
            {
                // A non-negative heal on a player at max hitpoints does nothing and returns false;
                // a heal of zero below max still returns true.
                if (target.Hitpoints < target.MaxHitpoints)
                {
                    target.Heal(calculatedHeal);
                    return true;
                }
            }
            // Make DMG
            else if (calculatedHeal < 0 && !target.IsKilled)
            {
                DamageEffectComponent damageEffect = new DamageEffectComponent();
                // Example: an adjusted heal of -5 becomes 5 damage, with OnHit allowed.
                ObscuredInt damagePoints = (ObscuredInt)(-calculatedHeal);
                damageEffect.Execute(target, damagePoints, castVo, true);
                return true;
            }

            return false;
        }
    }
}
