/*
 * Declares typed runtime-state access. Only GetRuntimeState requires a parameterless constructor,
 * and GetRuntimeStateIfAvailable reports whether the state exists through its bool result.
 */
using GameUtilities.Communication.Models.api;

namespace Assets._SuperSpellSaga.Scripts.Features.RuntimeStateSystem.Models
{
	public interface IRuntimeStateModel : IModel
    {
        T GetRuntimeState<T>() where T : class, IRuntimeState, new();
        bool HasRuntimeState<T>() where T : IRuntimeState;
        bool GetRuntimeStateIfAvailable<T>(out T runtimeState) where T : class, IRuntimeState;
    }
}
