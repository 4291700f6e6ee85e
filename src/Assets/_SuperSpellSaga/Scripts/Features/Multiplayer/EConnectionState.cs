/*
 * Network connection stage of the client; an unset value defaults to NotConnected.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer
{
	public enum EConnectionState
	{
		NotConnected,
		Lobby,
		Room
	}
}
