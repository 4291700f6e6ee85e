/*
 * Token effect that changes cast speed in one of two ways, depending on whether the token is
 * consumable. A non-consumable token adds its CastSpeedModifier to the owner while attached and
 * can reset the token timer whenever the owner queues a spell of the token's mana type. A
 * consumable token instead listens for its consumption and applies the modifier once to that
 * cast's duration. Attach and detach choose the same branch, so registrations are undone
 * symmetrically.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.CastSpeedModifier;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.impl
{
    public class CastSpeedModifierTokenEffect : ATokenEffect
    {
        private readonly ObscuredBool resetTimerOnCast;
        private readonly CastSpeedModifier castSpeedModifier;

        public CastSpeedModifierTokenEffect( ObscuredInt tickModifier, ObscuredBool resetTimerOnCast )
        {
            this.resetTimerOnCast = resetTimerOnCast;
            castSpeedModifier = new CastSpeedModifier( tickModifier );
        }

        override protected void AttachTo( TokenEntryAttachment token )
        {
            // Detach takes the same branch by checking IsConsumable again, so the flag must stay
            // unchanged while the effect is attached or the wrong listener and modifier would be
            // removed.
            if( !this.token.IsConsumable )
            {
                GlobalContext.GetSignal<AddCastSpeedModifierSignal>( ).Dispatch( this.token.Owner, this.castSpeedModifier );
                if( resetTimerOnCast )
                {
                    GlobalContext.GetSignal<AddSpellToCastQeueSignal>( ).AddListener( OnSpellAddedToCastQueue );
                }
            }
            else
            {
                this.token.InteractionEventDispatcher.OnConsumedSignal.AddListener( OnConsumed );
            }
        }

        private void OnSpellAddedToCastQueue( SpellCastVO cast )
        {
            // Both conditions are needed: the spell's mana type id must equal the token's, and the
            // caster must be the same object as the owner, so opponents' casts of that type leave
            // the timer alone.
            if( token.ManaType.Id == cast.Spell.ManaType.Id && ReferenceEquals( token.Owner, cast.Caster ) )
            {
                token.ResetTimer( );
            }
        }

        override protected void Detach( )
        {
            // Removes exactly the modifier instance that was added, since castSpeedModifier is
            // created once in the constructor and reused.
            if( !this.token.IsConsumable )
            {
                GlobalContext.GetSignal<RemoveCastSpeedModifierSignal>( ).Dispatch( this.token.Owner, this.castSpeedModifier );
                if( resetTimerOnCast )
                {
                    GlobalContext.GetSignal<AddSpellToCastQeueSignal>( ).RemoveListener( OnSpellAddedToCastQueue );
                }
            }
            else
            {
                token.InteractionEventDispatcher.OnConsumedSignal.RemoveListener( OnConsumed );
            }
        }

        private void OnConsumed( SpellCastVO castVo )
        {
            // Rewrites the duration on the cast object itself, so only the cast that consumed the
            // token is affected.
            castVo.CastDurationTicks = castSpeedModifier.Modify( castVo.CastDurationTicks );
        }
    }
}
