/*
 * Shows the spell on a card visual and, when the spell's category defines an entry visualizer,
 * attaches a pooled category effect to the card. A category marked OnlyForFirstSpawn appears only
 * the first time a given spell spawns, which is tracked in the visualization model's
 * SpawnedSpells. The category visual is returned to its pool when the entry is destroyed.
 */
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.QuestRewardDialog;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets.Source.Prefabed;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views.ScrollVisualizers
{
    public class SpellEntryVisualizer :
        LocalGridEntryVisualizer<SpellEntryAttachment>
    {
        [PrefabLink]
        [SerializeField]
        private SpellCardVisualizer visualizer;

        private SpellCategoryVisualizer categoryVisualizer;

        protected override void OnEntryDestroy(GridEntryDestroyEventVO eventVo)
        {
            base.OnEntryDestroy(eventVo);
            categoryVisualizer.Pool();
            // Clears the reference so a reused visualizer does not keep a category visual that has
            // already been pooled.
            categoryVisualizer = null;
        }

        protected override void SetAttachment(SpellEntryAttachment attachment)
        {
            base.SetAttachment(attachment);
            visualizer.SetSpell(attachment.Spell.SpellDefinition);
            SetupCategory(attachment.Spell.SpellDefinition);
        }

        private void SetupCategory(SpellDefinition spell)
        {
            if (spell.Category.EntryVisualizer != null)
            {
                // If OnlyForFirstSpawn is false, the effect always shows. If it is true, the
                // effect shows only when this spell is not yet in SpawnedSpells.
                if (!spell.Category.EntryVisualizer.OnlyForFirstSpawn || !visualizationModel.SpawnedSpells.Contains(spell))
                {
                    visualizationModel.SpawnedSpells.Add(spell);

                    categoryVisualizer = PrefabPool.Get<SpellCategoryVisualizer>(spell.Category.EntryVisualizer);
                    categoryVisualizer.SetAttachment(Attachment);
                    visualizer.ShowCategoryEffect(categoryVisualizer.transform);
                }
            }
        }
    }
}
