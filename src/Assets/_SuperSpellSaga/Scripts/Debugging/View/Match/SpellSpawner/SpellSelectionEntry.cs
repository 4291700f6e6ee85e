/*
 * Shows one spell's icon and, when Select is called, sends that spell through a signal set from
 * outside.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Communication.Signals.impl;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Debugging.View.Match.SpellSpawner
{
    public class SpellSelectionEntry : ARendererComponent<SpellDefinition>
    {
        [SerializeField]
        private Image icon;

        /// <summary>
        /// Nothing in this class assigns the signal, so whoever creates the entry must set it
        /// before Select runs.
        /// </summary>
        public Signal<SpellDefinition> SelectionSignal { get; set; }

        private SpellDefinition spell;

        public override void SetData(SpellDefinition data)
        {
            spell = data;
            // Reads the icon through data.Visuals, so the spell's Visuals must be set.
            icon.sprite = data.Visuals.Icon;
        }

        public void Select()
        {
            SelectionSignal.Dispatch(spell);
        }
    }
}
