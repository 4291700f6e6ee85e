/*
 * Holds the token definition and level that TokenDetailsDialog reads whenever its context changes.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.TokenDetails
{
    public class TokenDetailsDialogContext : IDialogContext
    {
        public TokenDefinition TokenDefinition;
        public int TokenLevel;

        /// <summary>
        /// Both values come in at construction; the level selects which description text is
        /// localized.
        /// </summary>
        public TokenDetailsDialogContext(TokenDefinition tokenDefinition, int tokenLevel)
        {
            TokenDefinition = tokenDefinition;
            TokenLevel      = tokenLevel;
        }
    }
}
