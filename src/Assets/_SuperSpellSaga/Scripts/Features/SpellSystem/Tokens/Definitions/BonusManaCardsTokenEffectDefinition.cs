/*
 * Create-menu asset whose GetEffect builds a new SpellPowerModifierTokenEffect around a new
 * BonusManaSpellPowerModifier on each call, passing it the bonus card count set in the inspector.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions
{
    [CreateAssetMenu(fileName = "SpellEffect_BonusManaCardsBuff", menuName = "SuperSpellSaga/Spells/Effects/Bonus Mana Card Buff", order = 1)]
    public class BonusManaCardsTokenEffectDefinition : ATokenEffectDefinition
    {
        /// <summary>
        /// Each bonus card adds the base power of the chain's first attachment once more to the
        /// spell power.
        /// </summary>
        [SerializeField]
        private ObscuredInt bonusManaCards;

        public override ITokenEffect GetEffect()
        {
            return new SpellPowerModifierTokenEffect(new BonusManaSpellPowerModifier(bonusManaCards));
        }
    }
}
