/*
 * Fixed Photon view IDs for the RPC handler views and the emote manager. Each value must stay
 * unique, and no constant here takes 125.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer
{
	public static class PhotonViewIds
	{
		public const int MatchmakingRpcHandler = 126;
		public const int DefaultMatchmakingRpcHandler = 127;
		public const int FriendMatchmakingRpcHandler = 128;
        public const int ArenaMatchmakingRpcHandler = 129;

		public const int MatchRpcHandler = 124;

		public const int EmoteManager = 130;
	}
}
