/*
 * Signal carrying the ISpellChain from which a spell is created.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals
{
	public class CreateSpellSignal : Signal<ISpellChain>
	{
	}
}
