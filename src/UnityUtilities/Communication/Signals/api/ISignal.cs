using System;

namespace UnityUtilities.Communication.Signals.api
{
	/// <summary>
	/// The listening side of a signal without parameters.
	/// </summary>
	public interface ISignal
	{
		void AddListener(Action listener);

		/// <summary>
		/// Adds a listener that is removed after the next dispatch.
		/// </summary>
		void AddListenerOnce(Action listener);

		void RemoveListener(Action listener);
	}

	/// <summary>
	/// The listening side of a signal with one parameter.
	/// </summary>
	public interface ISignal<T>
	{
		void AddListener(Action<T> listener);

		void AddListenerOnce(Action<T> listener);

		void RemoveListener(Action<T> listener);
	}

	/// <summary>
	/// The listening side of a signal with two parameters.
	/// </summary>
	public interface ISignal<T, U>
	{
		void AddListener(Action<T, U> listener);

		void AddListenerOnce(Action<T, U> listener);

		void RemoveListener(Action<T, U> listener);
	}

	/// <summary>
	/// The listening side of a signal with three parameters.
	/// </summary>
	public interface ISignal<T1, T2, T3>
	{
		void AddListener(Action<T1, T2, T3> listener);

		void AddListenerOnce(Action<T1, T2, T3> listener);

		void RemoveListener(Action<T1, T2, T3> listener);
	}
}
