/*
 * Declares a spell effect that executes against cast data and exposes a signal of results, each
 * with a success flag. Clone returns a separate effect instance.
 */
using UnityUtilities.Communication.Signals.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api
{
	public interface ISpellEffectResult
	{
		bool WasSuccessfull { get; }
	}

	public interface ISpellEffect
	{
		ISignal<ISpellEffectResult> ExecutionFinishedSignal { get; }

		void Execute(SpellCastVO castVo);

		ISpellEffect Clone();
	}
}
