namespace UnityUtilities.Communication.Signals.api
{
	/// <summary>
	/// The common type of all signals, under which the signal registry keeps them.
	/// </summary>
	public interface IBaseSignal
	{
	}
}
