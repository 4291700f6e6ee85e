/*
 * Declares one match loading step, run as an enumerator so the step may yield several times before
 * it finishes.
 */
using System.Collections;

using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Controllers;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Loading.LoadingSteps
{
	public interface ILoadingStep
	{
		IEnumerator Execute();
	}
}
