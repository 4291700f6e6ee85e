/*
 * Lets a debug control flip the match pause state: it reads the current flag from the shared pause
 * model and requests the opposite state through a global signal.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Debugging
{
    public class MatchPauseButton : MonoBehaviour
    {
        public void TogglePause()
        {
            var matchPauseModel = GlobalContext.GetModel<IMatchPauseModel>();
            bool isPaused = matchPauseModel.IsPaused;
            // The component passes itself as the second argument, which tells listeners where the
            // request came from.
            GlobalContext.GetSignal<RequestMatchPauseSignal>().Dispatch(!isPaused, this);
        }
    }
}
