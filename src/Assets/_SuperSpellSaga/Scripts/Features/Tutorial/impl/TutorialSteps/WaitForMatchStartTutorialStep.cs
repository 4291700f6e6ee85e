/*
 * Waits frame by frame until the match state model reports a running match. The model is fetched
 * from GlobalContext on every check. If the match is already running, the step ends without
 * yielding.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps
{
    public class WaitForMatchStartTutorialStep : ITutorialStep
    {
        public IEnumerator Execute(ITutorialController controller)
        {
            while (!GlobalContext.GetModel<IMatchStateModel>().IsMatchRunning)
            {
                yield return null;
            }
        }
    }
}
