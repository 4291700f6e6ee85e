/*
 * Fills in the mana entry's background and icon sprites from its mana type, after the shared
 * selection setup and signal subscriptions have run.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views.ScrollVisualizers
{
    public class ManaEntryVisualizer :
        LocalGridEntryVisualizer<ManaEntryAttachment>
    {
        [SerializeField]
        private SpriteRenderer background;

        [SerializeField]
        private SpriteRenderer manaIcon;
        
        protected override void SetAttachment(ManaEntryAttachment attachment)
        {
            base.SetAttachment(attachment);
            background.sprite = attachment.ManaType.ManaCardBackground;
            manaIcon.sprite = attachment.ManaType.CardBackground;
        }
    }
}
