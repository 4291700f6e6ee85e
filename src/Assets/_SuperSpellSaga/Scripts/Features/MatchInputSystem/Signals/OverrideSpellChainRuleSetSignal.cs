/*
 * Signal type whose payload is the ISpellChainRuleSet to use as an override.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.InputRules;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals
{
    public class OverrideSpellChainRuleSetSignal : Signal<ISpellChainRuleSet> { }
}
