/*
 * Tutorial step that waits each frame until the player profile exists, then raises its tutorial
 * progress by one and sends the new value to the backend.
 */
using System;
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using Assets._SuperSpellSaga.Scripts.Network.Requests;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match
{
    public class NotifyFinishedTutorialStep : ITutorialStep
    {
        public IEnumerator Execute(ITutorialController controller)
        {
            while (GlobalContext.GetModel<IGameState>().Profile == null)
            {
                yield return null;
            }
            // Negative progress is clamped to 0 before adding one, so -1 becomes 1 while 3 becomes
            // 4.
            GlobalContext.GetModel<IGameState>().Profile.TutorialProgress.Value = Math.Max(GlobalContext.GetModel<IGameState>().Profile.TutorialProgress.Value, 0) + 1;
            SetTutorialProgressBackendRequest.SendRequest(GlobalContext.GetModel<IGameState>().Profile.TutorialProgress.Value, false);
        }
    }
}
