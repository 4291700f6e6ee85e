/*
 * Stateless command that calls ResetTimer on the token attachment it is executed with, so one
 * instance can serve any token.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using GameUtilities.Communication.Commands.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Commands
{
    public class ResetTokenTimerCommand : ICommand<TokenEntryAttachment>
    {
        public void Execute(TokenEntryAttachment token)
        {
            token.ResetTimer();
        }
    }
}
