/*
 * Mutable rule set that keeps rules in insertion order, each with an on/off flag, and accepts a
 * chain or entry only when every active rule accepts it. Rules can be copied from another rule
 * set, appended or toggled, and toggling an unknown rule appends it. Inactive rules are still
 * listed by GetRules but skipped by both checks.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.InputRules;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.SpellChainRules.RuleSets
{
    public class DynamicSpellChainRuleSet : ISpellChainRuleSet
    {
        #region Nested Types

        /// <summary>
        /// Pairs a rule with its active flag; every new entry starts active.
        /// </summary>
        private class RuleEntry
        {
            public readonly ISpellChainRule Rule;
            public bool IsActive;

            public RuleEntry(ISpellChainRule rule)
            {
                Rule = rule;
                IsActive = true;
            }
        }

        #endregion

        private readonly List<RuleEntry> ruleSet;

        public DynamicSpellChainRuleSet()
        {
            ruleSet = new List<RuleEntry>();
        }

        /// <summary>
        /// Copies only the source's rules, so each copied rule starts active whatever state it had
        /// in the source.
        /// </summary>
        public DynamicSpellChainRuleSet(ISpellChainRuleSet source) : this()
        {
            foreach (var rule in source.GetRules())
            {
                ruleSet.Add(new RuleEntry(rule));
            }
        }

        public void AddRule(ISpellChainRule rule)
        {
            RuleEntry ruleEntry = new RuleEntry(rule);
            // No duplicate check: the same rule may be added twice, and SetRuleState and
            // GetRuleState then touch only the first match.
            ruleSet.Add(ruleEntry);
        }

        public void SetRuleState(ISpellChainRule rule, ObscuredBool isActive)
        {
            // Matches by reference, since == on the interface type compares references.
            var ruleEntry = ruleSet.Find(entry => entry.Rule == rule);

            if (ruleEntry == null)
            {
                ruleEntry = new RuleEntry(rule);
                ruleSet.Add(ruleEntry);
            }

            ruleEntry.IsActive = isActive;
        }

        public ObscuredBool GetRuleState(ISpellChainRule rule)
        {
            var ruleEntry = ruleSet.Find(entry => entry.Rule == rule);
            // A rule that was never added reports inactive.
            return (ruleEntry != null && ruleEntry.IsActive);
        }

        public IEnumerable<ISpellChainRule> GetRules()
        {
            foreach (var ruleEntry in ruleSet)
            {
                yield return ruleEntry.Rule;
            }
        }

        public bool IsSpellChainValid(ISpellChain spellChain, ObscuredBool isCompleted)
        {
            // Stops at the first active rule that rejects; an empty or all-inactive set accepts
            // any chain.
            foreach (var ruleEntry in ruleSet)
            {
                if (ruleEntry.IsActive && !ruleEntry.Rule.IsSpellChainValid(spellChain, isCompleted))
                {
                    return false;
                }
            }

            return true;
        }

        public bool CanEntryBeAdded(ISpellChain spellChain, IGridEntry entry)
        {
            // Same rule as IsSpellChainValid: an empty or all-inactive set accepts any entry.
            foreach (var ruleEntry in ruleSet)
            {
                if (ruleEntry.IsActive && !ruleEntry.Rule.CanEntryBeAdded(spellChain, entry))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
