namespace UnityUtilities.Communication.Signals.api
{
	/// <summary>
	/// The dispatching side of a signal without parameters.
	/// </summary>
	public interface IDispatchableSignal
	{
		void Dispatch();
	}

	/// <summary>
	/// The dispatching side of a signal with one parameter.
	/// </summary>
	public interface IDispatchableSignal<T>
	{
		void Dispatch(T param);
	}

	/// <summary>
	/// The dispatching side of a signal with two parameters.
	/// </summary>
	public interface IDispatchableSignal<T, U>
	{
		void Dispatch(T param, U param2);
	}

	/// <summary>
	/// The dispatching side of a signal with three parameters.
	/// </summary>
	public interface IDispatchableSignal<T1, T2, T3>
	{
		void Dispatch(T1 param, T2 param2, T3 param3);
	}
}
