/*
 * Removes a token attachment from the Tokens collection of the injected TokenModel. It reverses
 * RegisterTokenCommand, which adds to the same collection.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Models;
using GameUtilities.Communication.Commands.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Commands
{
    public class UnregisterTokenCommand : ICommand<TokenEntryAttachment>
    {
        private readonly TokenModel model;

        public UnregisterTokenCommand(TokenModel model)
        {
            this.model = model;
        }

        public void Execute(TokenEntryAttachment token)
        {
            model.Tokens.Remove(token);
        }
    }
}
