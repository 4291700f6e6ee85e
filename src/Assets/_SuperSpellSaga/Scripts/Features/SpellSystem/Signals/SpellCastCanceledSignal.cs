/*
 * Signal carrying the SpellCastVO of a cast that was cancelled.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals
{
	public class SpellCastCanceledSignal : Signal<SpellCastVO>
	{
	}
}
