/*
 * Dispatches a match pause request with false and the anchor object given at construction, then
 * ends in the same frame. The anchor is passed through unchanged with the request.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps
{
	public class UnPauseMatchTutorialStep : ITutorialStep
	{
		private readonly object pauseAnchor;

		public UnPauseMatchTutorialStep(object pauseAnchor)
		{
			this.pauseAnchor = pauseAnchor;
		}

		/// <summary>
		/// The step does not wait for the match to actually resume.
		/// </summary>
		public IEnumerator Execute(ITutorialController controller)
		{
			GlobalContext.GetSignal<RequestMatchPauseSignal>()
				.Dispatch(false, pauseAnchor);

			yield break;
		}
	}
}
