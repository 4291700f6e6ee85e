/*
 * On attachment, instantiates the token definition's optional foreground and background prefabs
 * under their containers and sets the icon. Each frame, while the token is on the grid with a
 * lifetime and the match is unpaused with token updates enabled, it sets the icon material's
 * "_Threshold" to the fraction of the token's lifetime that has passed, smoothed between ticks.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Models;
using Assets._SuperSpellSaga.Scripts.Game.Match;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views.ScrollVisualizers
{
    public class TokenEntryVisualizer :
        LocalGridEntryVisualizer<TokenEntryAttachment>
    {
        [SerializeField]
        private SpriteRenderer icon;

        [SerializeField]
        private Transform foregroundVisualsContainer;

        [SerializeField]
        private Transform backgroundVisualsContainer;

        protected override void SetAttachment(TokenEntryAttachment attachment)
        {
            base.SetAttachment(attachment);

            InstantiateVisuals(attachment.Definition.Visuals);

            icon.sprite = attachment.Definition.Visuals.Icon;
        }

        private void InstantiateVisuals(TokenVisuals visuals)
        {
            if (visuals.ForegroundVisuals != null)
            {
                Transform fg = GameObject.Instantiate(visuals.ForegroundVisuals);
                fg.SetParent(foregroundVisualsContainer, false);
            }

            if (visuals.BackgroundVisuals != null)
            {
                Transform bg = GameObject.Instantiate(visuals.BackgroundVisuals);
                bg.SetParent(backgroundVisualsContainer, false);
            }
        }

        private void Update()
        {
            // Skips entries that are detached, off the grid, or have no lifetime, so a threshold
            // is only computed for timed tokens.
            if (Attachment == null || Attachment.GridEntry == null || !Attachment.GridEntry.IsOnGrid || Attachment.Definition.LifeTime == ETokenLifeTimes.None)
                return;

            var matchStateModel = GlobalContext.GetModel<IMatchStateModel>();
            bool isPaused = GlobalContext.GetModel<IMatchPauseModel>().IsPaused;
            bool shouldUpdateTokens = GlobalContext.GetModel<ITokenModel>().UpdateTokens;

            // While paused or with token updates off, the threshold keeps its last value.
            if (!isPaused && shouldUpdateTokens)
            {
                var currentPhase = matchStateModel.CurrentTick - Attachment.SpawnTick;
                var maxPhase = Attachment.DestructionTick - Attachment.SpawnTick;
                // This is the fraction of a tick that has passed since the last tick. It is capped
                // at 1 on the next line so a late tick cannot overshoot.
                var lastTickBlend = (Time.time - matchStateModel.LastTickTimeStamp) / MatchTypes.TICK_TIME;
                var blendToMax = Mathf.Min(lastTickBlend, 1f);
                // For example, with spawn tick 10, destruction tick 20, current tick 14 and half a
                // tick elapsed, the threshold is (4 + 0.5) / 10 = 0.45.
                var threshold = (currentPhase + blendToMax) / maxPhase;

                // Reading .material gives this renderer its own material instance, so each token's
                // threshold stays separate.
                icon.material.SetFloat("_Threshold", threshold);
            }
        }
    }
}
