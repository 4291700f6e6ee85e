/*
 * Shows a multiplier badge while an entry has spell power modifiers, with the text set to the
 * product of all their multipliers. Without such modifiers the badge is hidden.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.Modifiers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using TMPro;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views.ScrollModifierVisualizers
{
    public class PowerBonusModVisualizer : AEntryModifierVisualizer
    {
        [SerializeField]
        private GameObject visuals;
        [SerializeField]
        private TextMeshProUGUI buffTxt;

        protected override void Awake()
        {
            base.Awake();
            // The badge starts hidden, along with the object, until the first state update.
            visuals.SetActive(false);
        }

        protected override void UpdatedState(EntryModifierMap modifierMap)
        {
            if(modifierMap.HasModifier<SpellPowerModifierGridEntryModifier>())
            {
                // A new list is filled on each update that finds these modifiers.
                List<SpellPowerModifierGridEntryModifier> muls = new List<SpellPowerModifierGridEntryModifier>();
                modifierMap.GetModifiers(muls);
                visuals.SetActive(true);
                // Starts from 1 and multiplies; for example, multipliers 1.5 and 2 give "x3".
                float multiplier = 1;
                foreach(SpellPowerModifierGridEntryModifier mul in muls)
                {
                    multiplier *= (float)mul.Multiplier;
                }
                buffTxt.text = "x" + multiplier;
            }
            else
            {
                visuals.SetActive(false);
            }
        }
    }
}
