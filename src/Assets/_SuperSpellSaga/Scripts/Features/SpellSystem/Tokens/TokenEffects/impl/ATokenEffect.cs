/*
 * Base for token effects that tracks the token an effect is attached to. The explicit ITokenEffect
 * methods log through MatchLogger, keep the token property in sync and call the protected hooks.
 * Subclasses override those hooks, and token is already set when AttachTo runs and still set when
 * Detach runs.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.impl
{
    public abstract class ATokenEffect : ITokenEffect
    {
        protected TokenEntryAttachment token
        {
            get;
            private set;
        }

        void ITokenEffect.AttachTo( TokenEntryAttachment newToken )
        {
            // Reattaching first runs the subclass Detach hook for the old token, so its listeners
            // and modifiers are removed before new ones are added.
            if( token != null )
            {
                Detach( );
            }
			
            if( newToken != null )
            {
                // Set before the hook runs, so overrides can read this.token as well as the
                // parameter.
                token = newToken;
                GlobalContext.GetService<MatchLogger>( ).Log( "Attaching token effect {0} to token {1} of player {2}", GetType( ).Name, newToken.GridEntry.Id, newToken.Owner );
                AttachTo( token );
            }
        }

        void ITokenEffect.Detach( )
        {
            if( token != null )
            {
                GlobalContext.GetService<MatchLogger>( ).Log( "Detaching token effect {0} from token {1} of player {2}", GetType( ).Name, token.GridEntry.Id, token.Owner );
                Detach( );
            }
			
            // Cleared even if the effect was never attached, leaving the effect ready to attach
            // again.
            token = null;
        }

        protected virtual void AttachTo( TokenEntryAttachment token )
        {
            
        }

        protected virtual void Detach( )
        {
            
        }
    }
}
