/*
 * Spawn visualizer for spell entries. It sets the spell icon from the definition's visuals and
 * tints the icon ring by category.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views
{
    public class SpellEntrySpawnVisualizer : AEntrySpawnVisualizer<SpellEntryAttachment>
    {
        [SerializeField]
        private SpriteRenderer spellIcon;
        [SerializeField]
        private SpriteRenderer spellIconRing;

        protected override void SetupVisuals(SpellEntryAttachment attachment)
        {
            spellIcon.sprite =  attachment.Spell.SpellDefinition.Visuals.Icon;
            // Takes the first ring color entry of the spell's mana type whose category equals the
            // spell's category. Array.Find returns null when none match, and the mana type's
            // default ring color is used instead.
            SpellRingColorEntry ringColorEntry = Array.Find(attachment.Spell.SpellDefinition.ManaType.RingColorEntries, 
                entry => entry.Category == attachment.Spell.SpellDefinition.Category);
            if (ringColorEntry != null)
            {
                spellIconRing.color = ringColorEntry.Color;
            }
            else
            {
                spellIconRing.color = attachment.Spell.SpellDefinition.ManaType.SpellIconRingColor;
            }
        }
    }
}
