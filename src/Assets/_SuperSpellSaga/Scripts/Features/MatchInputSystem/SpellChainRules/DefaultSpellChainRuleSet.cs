/*
 * Preset rule set of seven rules: chains start with a spell, stay adjacent, use on-grid entries of
 * one mana type, avoid disabled scrolls and non-consumable tokens, and reach length 2 once
 * completed.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.InputRules;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.SpellChainRules
{
    public class DefaultSpellChainRuleSet : SpellChainRuleSet
    {
        public DefaultSpellChainRuleSet() : base(
            new StartScrollSpellChainRule(),
            new AdjacentEntriesSpellChainRule(),
            new NoClearedEntriesSpellChainRule(),
            new ManaTypeSpellChainRule(),
            new NoDisabledScrollsSpellChainRule(),
            new TokenScrollsSpellChainRule(false),
            new MinimalLengthSpellChainRule(2)
        )
        {
        }
    }
}
