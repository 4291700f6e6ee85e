namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers
{
    using Collections.Filtering.api;

    using impl;

    using SpellSystem.Tokens.Definitions;

    /// <summary>
    ///     Accepts only <see cref="TokenEntryAttachment"/>s that
    ///     implement the assigned <see cref="TokenDefinition"/>
    /// </summary>
    public class TokenGridEntryFilter : IFilter<IGridEntry>
    {
        public TokenGridEntryFilter(TokenDefinition allowedTokenType)
        {
            AllowedTokenType = allowedTokenType;
        }

        public TokenDefinition AllowedTokenType { get; set; }

        /// <summary>
        /// Accepts only when the entry's attachment is a TokenEntryAttachment and its Definition
        /// equals AllowedTokenType. Anything else, including null, is rejected.
        /// </summary>
        public bool Accepts(IGridEntry data)
        {
            var attachment = data?.Attachment as TokenEntryAttachment;

            return attachment != null && attachment.Definition == AllowedTokenType;
        }
    }
}
