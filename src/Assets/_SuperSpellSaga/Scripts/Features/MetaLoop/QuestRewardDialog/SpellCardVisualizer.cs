/*
 * Shows a spell as a card made of sprite renderers: the icon, background, category icon, rarity
 * socket and a coloured ring around the icon, all taken from the spell's definition and its mana
 * type. It can also tint every renderer at once and attach an effect object under the category
 * icon.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using UnityEngine;
using UnityUtilities.Extensions;
using UnityUtilities.UI.Helpers;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.QuestRewardDialog
{
    public class SpellCardVisualizer : MonoBehaviour
    {
        [SerializeField]
        private SpriteRenderer categoryIcon;

        [SerializeField]
        private SpriteRenderer spellIcon;

        [SerializeField]
        private SpriteRenderer spellRaritySocket;

        [SerializeField]
        private SpriteRenderer cardBackground;

        [SerializeField]
        private SpriteRenderer spellIconRing;

        /// <summary>
        /// Cached once in Awake from this object and its children; renderers added later, such as
        /// an effect passed to ShowCategoryEffect, are not tinted by SetTintColor.
        /// </summary>
        private SpriteRenderer[] spriteRenderers;

        private void Awake()
        {
            this.spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
        }

        public void SetTintColor(Color color)
        {
            var spriteRenderers = this.spriteRenderers;
            for (int i = 0; i < spriteRenderers.Length; i++)
            {
                spriteRenderers[i].color = color;
            }
        }

        /// <summary>
        /// Assign every part of the card from the definition, so a reused card keeps nothing from
        /// the spell it showed before.
        /// </summary>
        public void SetSpell(SpellDefinition spellDefinition)
        {
            var mana = spellDefinition.ManaType;

            this.spellIcon.sprite = spellDefinition.Visuals.Icon;
            // When the spell has no icon material of its own, the renderer goes back to the shared
            // default icon material, so it does not keep a material from an earlier spell.
            if (spellDefinition.Visuals.IconMaterial != null)
            {
                 this.spellIcon.material = spellDefinition.Visuals.IconMaterial;
            }
            else
            {
                this.spellIcon.sharedMaterial = SpriteRendererHelper.GetDefaultIconMaterial();
            }
            
            this.cardBackground.sprite = mana.SpellCardBackground;
            this.categoryIcon.sprite = spellDefinition.Category.CardIcon;
            this.spellRaritySocket.sprite = spellDefinition.Category.SpellCardRaritySocket;

            // The ring colour is looked up by the spell's category in the mana type's entries; the
            // first matching entry wins, and with no match the mana type's general ring colour is
            // used.
            var ringColorEntry = System.Array.Find(mana.RingColorEntries, (SpellRingColorEntry entry) =>
            {
                return entry.Category == spellDefinition.Category;
            });

            if (ringColorEntry != null)
            {
                this.spellIconRing.color = ringColorEntry.Color;
            }
            else
            {
                this.spellIconRing.color = spellDefinition.ManaType.SpellIconRingColor;
            }
        }

        /// <summary>
        /// Any earlier effect under the category icon is destroyed first, so only one effect is
        /// shown. Passing false keeps the effect's local transform values under its new parent.
        /// </summary>
        public void ShowCategoryEffect(Transform categoryEffect)
        {
            this.categoryIcon.transform.DestroyChildren();
            categoryEffect.SetParent(this.categoryIcon.transform, false);
        }
    }
}
