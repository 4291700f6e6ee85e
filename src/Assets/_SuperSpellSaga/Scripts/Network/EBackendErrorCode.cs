/*
 * Backend error kinds; the generic Error is 0, the default, and the rest follow in declaration
 * order.
 */
namespace Assets._SuperSpellSaga.Scripts.Network
{
	public enum EBackendErrorCode
	{
		Error = 0,
        MultipleDevices,
        ServerNotReachable,
		NoNetworkConnection,
        NeedToUpdate,
        OutOfSync,
		TimeOut
	}
}
