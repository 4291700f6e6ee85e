/*
 * Custom Photon event codes, which Photon carries as a single byte.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer
{
	public static class PhotonEventCodes
	{
		public const byte ActivateMatchScene = 18;
	}
}
