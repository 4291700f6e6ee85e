/*
 * One entry in a spell collection. It wraps a SpellWidget and shows an underlay while its spell is
 * activated. The spell is stored only in the inner widget, so Spell reads through it and UpdateUI
 * refreshes both.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityEngine;
using UnityEngine.Serialization;
using Assets.Source.Prefabed;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree.View
{
    public class SpellCollectionEntryWidget : AWidget
    {
        public SpellWidget SpellWidget
        {
            get { return spellWidget; }
        }

        public SpellVO Spell
        {
            get { return SpellWidget.Spell; }
        }

        [SerializeField]
        private GameObject activeUnderlay;
        [SerializeField]
        [PrefabLink]
        private SpellWidget spellWidget;

        public void SetSpell(SpellVO spell)
        {
            SpellWidget.SetSpell(spell);
            UpdateUI();
        }

        public void UpdateUI()
        {
            SpellWidget.UpdateUI();
            // A spell must have been set first, because Spell is dereferenced here.
            activeUnderlay.SetActive(Spell.IsActivated);
        }
    }
}
