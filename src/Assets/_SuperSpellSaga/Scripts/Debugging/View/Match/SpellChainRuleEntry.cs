/*
 * Renders one spell chain rule as a toggle. SetData stores the rule and its rule set and shows the
 * rule name. Each button click reads the rule's state from the set, writes back the inverse, and
 * refreshes the two state objects.
 */
using Assets._SuperSpellSaga.Scripts.Debugging.View.Match.VOs;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Debugging.View.Match
{
    public class SpellChainRuleEntry : ARendererComponent<SpellChainRuleVO>
    {
        [SerializeField]
        private TextMeshProUGUI ruleNameTxt;

        [SerializeField]
        private GameObject enabledState;

        [SerializeField]
        private GameObject disabledState;

        [SerializeField]
        private Button button;

        private SpellChainRuleVO ruleVo;

        private void Awake()
        {
            // The listener is added once in Awake, so an entry reused with new data keeps a single
            // handler.
            button.onClick.AddListener(OnToggleRule);
        }

        /// <summary>
        /// Relies on SetData having run first, because ruleVo is unset until then.
        /// </summary>
        private void OnToggleRule()
        {
            bool currentRuleState = ruleVo.RuleSet.GetRuleState(ruleVo.Rule);
            ruleVo.RuleSet.SetRuleState(ruleVo.Rule, !currentRuleState);
            UpdateUI();
        }

        public override void SetData(SpellChainRuleVO data)
        {
            ruleVo = data;
            ruleNameTxt.text = data.Rule.ToString();
            UpdateUI();
        }

        private void UpdateUI()
        {
            // The state is always read back from the rule set, not cached, so the visuals show
            // what the set actually holds.
            bool currentRuleState = ruleVo.RuleSet.GetRuleState(ruleVo.Rule);
            enabledState.SetActive(currentRuleState);
            disabledState.SetActive(!currentRuleState);
        }
    }
}
