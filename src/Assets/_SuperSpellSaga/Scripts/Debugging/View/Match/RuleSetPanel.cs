/*
 * Builds a debug list of spell chain rules that can be switched at runtime. On Start it wraps the
 * match's current rule set in a DynamicSpellChainRuleSet and makes the match use that wrapper
 * through an override signal. It then renders one entry per rule, and each entry carries both the
 * rule and the wrapper.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Debugging.View.Match.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.InputRules;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.SpellChainRules.RuleSets;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Debugging.View.Match
{
    public class RuleSetPanel : ACollectionRendererComponent<SpellChainRuleVO>
    {
        [SerializeField]
        private SpellChainRuleEntry entryPrefab;

        private void Start()
        {
            var currentRuleSet = GlobalContext.GetModel<IMatchPlayerInputModel>().SpellChainRuleSet;
            // The wrapper is installed before the list is built. Toggles made through the entries
            // act on the rule set the match now uses, not on the set that was there before.
            var trackableRuleSet = new DynamicSpellChainRuleSet(currentRuleSet);
            GlobalContext.GetSignal<OverrideSpellChainRuleSetSignal>().Dispatch(trackableRuleSet);

            List<SpellChainRuleVO> collection = new List<SpellChainRuleVO>();
            // The rules are read from the wrapper, so the list matches what the installed set
            // reports.
            var allRules = trackableRuleSet.GetRules();
            foreach (ISpellChainRule rule in allRules)
            {
                var vo = new SpellChainRuleVO(rule, trackableRuleSet);
                collection.Add(vo);
            }
            SetCollection(collection);
        }

        protected override ARendererComponent<SpellChainRuleVO> GetRendererPrefab()
        {
            return entryPrefab;
        }
    }
}
