/*
 * Adds or removes a pause anchor on MatchPauseModel and announces a change of the paused state,
 * but only when the configured game mode allows pausing; otherwise it only logs and leaves the
 * anchors untouched.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Commands
{
    public class RequestMatchPauseCommand : ICommand<ObscuredBool, object>
    {
        private readonly MatchPauseModel model;

        public RequestMatchPauseCommand(MatchPauseModel pauseModel)
        {
            model = pauseModel;
        }

        public void Execute(ObscuredBool shouldBePaused, object anchor)
        {
            if (GlobalContext.GetModel<IMatchConfigurationModel>().GameMode.IsMatchPauseable)
            {
                // The state before the change is kept so that MatchPausedSignal fires only when
                // this add or remove flips IsPaused. For example, if the match is already paused
                // and IsPaused stays true after another anchor is added, no signal is sent.
                var currentlyPaused = model.IsPaused;

                if (shouldBePaused) model.PauseAnchors.Add(anchor);
                else model.PauseAnchors.Remove(anchor);

                if (model.IsPaused != currentlyPaused) GlobalContext.GetSignal<MatchPausedSignal>().Dispatch(model.IsPaused);
            }
            else
            {
                Debug.Log($"[RequestMatchPauseCommand] Game mode '{GlobalContext.GetModel<IMatchConfigurationModel>().GameMode.Name}' is not pauseable!");
            }
        }
    }
}
