/*
 * Declares an effect that is attached to one token entry attachment and later detached with no
 * arguments.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.api
{
    public interface ITokenEffect
    {
        void AttachTo(TokenEntryAttachment entry);
        void Detach();
    }
}
