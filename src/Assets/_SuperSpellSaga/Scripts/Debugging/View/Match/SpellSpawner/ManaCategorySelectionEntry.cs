/*
 * Shows one mana definition as an icon and, when Select is called, announces that definition
 * through its own public signal.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Communication.Signals.impl;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Debugging.View.Match.SpellSpawner
{
    public class ManaCategorySelectionEntry : ARendererComponent<ManaDefinition>
    {
        [SerializeField]
        private Image manaIcon;

        private ManaDefinition mana;

        /// <summary>
        /// Each entry creates its own signal, and the owning panel adds and removes its listener on
        /// it.
        /// </summary>
        public Signal<ManaDefinition> SelectedSignal = new Signal<ManaDefinition>();

        public override void SetData(ManaDefinition data)
        {
            mana = data;
            manaIcon.sprite = data.UiIcon;
        }

        public void Select()
        {
            SelectedSignal.Dispatch(mana);
        }
    }
}
