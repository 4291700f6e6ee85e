/*
 * Spawn visualizer for mana entries. Its only visual is the icon, which takes the card background
 * sprite of the attachment's mana type.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views
{
    public class ManaEntrySpawnVisualizer : AEntrySpawnVisualizer<ManaEntryAttachment>
    {
        [SerializeField]
        private SpriteRenderer manaIcon;

        protected override void SetupVisuals(ManaEntryAttachment attachment)
        {
            manaIcon.sprite = attachment.ManaType.CardBackground;
        }
    }
}
