/*
 * Declares a single spell chain rule and a set of such rules. Both answer two questions: whether a
 * spell chain is valid, judged as finished or still open, and whether a grid entry may be added to
 * it. The set also hands out its individual rules.
 */
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;

using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;

using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.InputRules
{
    public interface ISpellChainRule
    {
        bool IsSpellChainValid(ISpellChain chain, bool isCompleted);
        bool CanEntryBeAdded(ISpellChain chain, IGridEntry entry);
    }

    public interface ISpellChainRuleSet
    {
		IEnumerable<ISpellChainRule> GetRules();

        bool IsSpellChainValid(ISpellChain spellChain, ObscuredBool isCompleted);
        bool CanEntryBeAdded(ISpellChain spellChain, IGridEntry entry);
    }
}
