/*
 * Signal carrying the ISpellChain of a spell that was created.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals
{
	public class SpellCreatedSignal : Signal<ISpellChain>
	{
	}
}
