/*
 * Rule that, while tokens are not allowed, rejects chains and candidates containing token
 * attachments that are not consumable; consumable tokens pass either way. TokensAllowed can be set
 * after construction, which turns the rule off without removing it from a rule set.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.InputRules
{
	public class TokenScrollsSpellChainRule : ISpellChainRule
	{
		public TokenScrollsSpellChainRule(ObscuredBool tokensAllowed)
		{
			TokensAllowed = tokensAllowed;
		}

		public ObscuredBool TokensAllowed { get; set; }

		public bool IsSpellChainValid(ISpellChain chain, bool isCompleted)
		{
			if (TokensAllowed) return true;

			foreach (var entry in chain.Entries)
			{
				// Uses a type test rather than the Type property, so any TokenEntryAttachment is
				// checked whatever type it reports.
				var t = entry.Attachment as TokenEntryAttachment;
				if (t != null && !t.IsConsumable) return false;
			}

			return true;
		}

		public bool CanEntryBeAdded(ISpellChain chain, IGridEntry entry)
		{
			// The cast is reached only when Type equals Token, and depends on such attachments
			// being TokenEntryAttachment instances.
			return TokensAllowed || entry.Attachment.Type != EAttachmentTypes.Token || ((TokenEntryAttachment) entry.Attachment).IsConsumable;
		}

		public override string ToString()
		{
			return "Consumeable Tokens";
		}
	}
}
