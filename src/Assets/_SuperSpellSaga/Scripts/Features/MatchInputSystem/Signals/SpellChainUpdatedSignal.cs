/*
 * Signal type carrying an updated spell chain together with the EActionTypes value describing the
 * update.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals
{
	public class SpellChainUpdatedSignal : Signal<ISpellChain, EActionTypes>
	{
	}
}
