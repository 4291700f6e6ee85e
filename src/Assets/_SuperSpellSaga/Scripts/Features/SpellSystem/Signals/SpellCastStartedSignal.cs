using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals
{
	/// <summary>
	/// Carries the cast that has started.
	/// </summary>
	public class SpellCastStartedSignal : Signal<SpellCastVO>
	{
	}
}
