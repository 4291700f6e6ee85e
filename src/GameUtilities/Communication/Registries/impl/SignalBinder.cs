/*
 * Subscribes commands to signals and records each subscription as a disposable binding, so
 * DisposeBindings can later remove every listener this binder added. Each binding keeps the signal
 * and the exact delegate given to AddListener, because RemoveListener matches by delegate
 * equality. The parameterless variants wrap the command in a lambda that drops the signal's
 * arguments.
 */
using System;
using System.Collections.Generic;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.api;
using UnityUtilities.Communication.Signals.api;

namespace GameUtilities.Communication.Registries.impl
{
	public class SignalBinder : ISignalBinder
	{
		private readonly IList<IDisposable> commandBindings;

		public SignalBinder()
		{
			commandBindings = new List<IDisposable>();
		}

		public void BindCommand(ISignal signal, ICommand command)
		{
			signal.AddListener(command.Execute);

			// The method group creates a new delegate here, but it has the same target and method
			// as the one added above, so it compares equal and Dispose can remove it.
			var binding = new Binding(signal, command.Execute);
			commandBindings.Add(binding);
		}

		public void BindCommand<T>(ISignal<T> signal, ICommand<T> command)
		{
			signal.AddListener(command.Execute);

			var binding = new Binding<T>(signal, command.Execute);
			commandBindings.Add(binding);
		}

		public void BindCommand<T, U>(ISignal<T, U> signal, ICommand<T, U> command)
		{
			signal.AddListener(command.Execute);

			var binding = new Binding<T, U>(signal, command.Execute);
			commandBindings.Add(binding);
		}

		public void BindParameterlessCommand<T>(ISignal<T> signal, ICommand command)
		{
			// The wrapper is held in a variable because the same instance must be added and
			// stored; a second lambda would be a different delegate and would not be found on
			// removal.
			Action<T> wrapper = param => command.Execute();
			signal.AddListener(wrapper);

			var binding = new Binding<T>(signal, wrapper);
			commandBindings.Add(binding);
		}

		public void BindParameterlessCommand<T, U>(ISignal<T, U> signal, ICommand command)
		{
			Action<T, U> wrapper = (param, param2) => command.Execute();
			signal.AddListener(wrapper);

			var binding = new Binding<T, U>(signal, wrapper);
			commandBindings.Add(binding);
		}

		/// <summary>
		/// Removes every listener these bindings added, then empties the list, so a second call
		/// does nothing.
		/// </summary>
		public void DisposeBindings()
		{
			foreach (var binding in commandBindings)
			{
				binding.Dispose();
			}

			commandBindings.Clear();
		}

		/// <summary>
		/// Pairs a signal with the delegate added to it; disposing removes only that delegate.
		/// </summary>
		private class Binding : IDisposable
		{
			private readonly Action listener;
			private readonly ISignal signal;

			public Binding(ISignal signal, Action listener)
			{
				this.signal = signal;
				this.listener = listener;
			}

			public void Dispose()
			{
				signal.RemoveListener(listener);
			}
		}

		private class Binding<T> : IDisposable
		{
			private readonly Action<T> listener;
			private readonly ISignal<T> signal;

			public Binding(ISignal<T> signal, Action<T> listener)
			{
				this.signal = signal;
				this.listener = listener;
			}

			public void Dispose()
			{
				signal.RemoveListener(listener);
			}
		}

		private class Binding<T, U> : IDisposable
		{
			private readonly Action<T, U> listener;
			private readonly ISignal<T, U> signal;

			public Binding(ISignal<T, U> signal, Action<T, U> listener)
			{
				this.signal = signal;
				this.listener = listener;
			}

			public void Dispose()
			{
				signal.RemoveListener(listener);
			}
		}
	}
}
