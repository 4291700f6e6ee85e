/*
 * Rule rejecting any chain or candidate entry whose attachment carries a DisableGridEntryModifier
 * in its modifier map.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.InputRules
{
	public class NoDisabledScrollsSpellChainRule : ISpellChainRule
	{
		public bool IsSpellChainValid(ISpellChain chain, bool isCompleted)
		{
			// An empty chain passes here; MatchInputService rejects empty chains on its own.
			foreach (var entry in chain.Entries)
			{
				if (entry.Attachment.ModifierMap.HasModifier<DisableGridEntryModifier>()) return false;
			}

			return true;
		}

		public bool CanEntryBeAdded(ISpellChain chain, IGridEntry entry)
		{
			return !entry.Attachment.ModifierMap.HasModifier<DisableGridEntryModifier>();
		}

		public override string ToString()
		{
			return "Ignore disabled entries";
		}
	}
}
