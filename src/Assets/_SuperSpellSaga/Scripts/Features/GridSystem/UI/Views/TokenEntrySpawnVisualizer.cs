/*
 * Spawn visualizer for token entries; it sets the token sprite from the attachment definition's
 * icon.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views
{
    public class TokenEntrySpawnVisualizer : AEntrySpawnVisualizer<TokenEntryAttachment>
    {
        [SerializeField]
        private SpriteRenderer token;

        protected override void SetupVisuals(TokenEntryAttachment attachment)
        {
            token.sprite = attachment.Definition.Visuals.Icon;
        }
    }
}
