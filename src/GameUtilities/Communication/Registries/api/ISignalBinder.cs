using GameUtilities.Communication.Commands.api;
using UnityUtilities.Communication.Signals.api;

namespace GameUtilities.Communication.Registries.api
{
	/// <summary>
	/// Connects signals to the commands that shall run when they are dispatched.
	/// </summary>
	public interface ISignalBinder
	{
		void BindCommand(ISignal signal, ICommand command);

		void BindCommand<T>(ISignal<T> signal, ICommand<T> command);

		void BindCommand<T, U>(ISignal<T, U> signal, ICommand<T, U> command);

		/// <summary>
		/// Runs a command without parameters when a signal with one parameter is dispatched.
		/// </summary>
		void BindParameterlessCommand<T>(ISignal<T> signal, ICommand command);

		/// <summary>
		/// Runs a command without parameters when a signal with two parameters is dispatched.
		/// </summary>
		void BindParameterlessCommand<T, U>(ISignal<T, U> signal, ICommand command);
	}
}
