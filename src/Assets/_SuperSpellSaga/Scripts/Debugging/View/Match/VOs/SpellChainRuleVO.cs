/*
 * Immutable pairing of a spell chain rule with a dynamic rule set; the constructor sets both
 * readonly fields once.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.InputRules;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.SpellChainRules.RuleSets;

namespace Assets._SuperSpellSaga.Scripts.Debugging.View.Match.VOs
{
    public class SpellChainRuleVO
    {
        public readonly ISpellChainRule Rule;
        public readonly DynamicSpellChainRuleSet RuleSet;

        public SpellChainRuleVO(ISpellChainRule rule, DynamicSpellChainRuleSet ruleSet)
        {
            Rule = rule;
            RuleSet = ruleSet;
        }
    }
}
