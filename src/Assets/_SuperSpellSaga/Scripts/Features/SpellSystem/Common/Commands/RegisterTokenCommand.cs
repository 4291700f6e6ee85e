/*
 * Adds a token attachment to the Tokens collection of the injected TokenModel.
 * UnregisterTokenCommand removes from that same collection.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Models;
using GameUtilities.Communication.Commands.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Commands
{
    public class RegisterTokenCommand : ICommand<TokenEntryAttachment>
    {
        private readonly TokenModel model;

        public RegisterTokenCommand(TokenModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// The attachment is added as given, and this command does no duplicate check of its own.
        /// </summary>
        public void Execute(TokenEntryAttachment entry)
        {
            model.Tokens.Add(entry);
        }
    }
}
