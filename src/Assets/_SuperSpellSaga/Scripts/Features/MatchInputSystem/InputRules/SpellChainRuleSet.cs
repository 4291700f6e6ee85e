/*
 * Combines several spell-chain rules into one rule set that passes only when every member rule
 * passes. Rules can be added or removed at run time, and both checks walk the list in insertion
 * order and stop at the first rule that refuses. With no rules, both checks return true.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.InputRules
{
    public class SpellChainRuleSet : ISpellChainRuleSet
    {
        private readonly List<ISpellChainRule> ruleSet;

        /// <summary>
        /// The params array is copied into a new list, so later changes to the caller's array do
        /// not change the set.
        /// </summary>
        public SpellChainRuleSet(params ISpellChainRule[] rules)
        {
            ruleSet = new List<ISpellChainRule>(rules);
        }

        public void AddRule(ISpellChainRule rule)
        {
            ruleSet.Add(rule);
        }

        public void RemoveRule(ISpellChainRule rule)
        {
            ruleSet.Remove(rule);
        }

        /// <summary>
        /// Returns the internal list itself, so callers see later additions and removals.
        /// </summary>
        public IEnumerable<ISpellChainRule> GetRules()
        {
            return ruleSet;
        }

        public bool IsSpellChainValid(ISpellChain spellChain, ObscuredBool isCompleted)
        {
            foreach (var rule in ruleSet)
                if (!rule.IsSpellChainValid(spellChain, isCompleted))
                    return false;
            return true;
        }

        public bool CanEntryBeAdded(ISpellChain spellChain, IGridEntry entry)
        {
            foreach (var rule in ruleSet)
                if (!rule.CanEntryBeAdded(spellChain, entry))
                    return false;

            return true;
        }
    }
}
