/*
 * Signal type whose payload is the ISpellChainRuleSet to set as input rules.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.InputRules;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals
{
    public class SetSpellChainInputRulesSignal : Signal<ISpellChainRuleSet>
    {
    }
}
