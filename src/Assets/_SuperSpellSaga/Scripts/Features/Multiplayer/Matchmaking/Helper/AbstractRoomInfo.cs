using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Entities;
using ExitGames.Client.Photon;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Helper
{
    /// <summary>
    /// Creates the photon room information which holds the necessary room properties.
    /// </summary>
    public abstract class AbstractRoomInfo : IPhotonEntity
    {
        #region Public Methods
        public abstract void UpdateProperties(Hashtable properties);
        public abstract Hashtable CreateProperties(bool forceUpdate);
        public abstract RoomOptions CreateRoomOptions();

        /// <summary>
        /// Creates the photon query which is used to find a matching room.
        /// </summary>
        /// <param name="attempt">The actual attempt to find/create a room.</param>
        /// <returns>The query.</returns>
        public abstract string CreateSqlQuery(int attempt);
        #endregion
    }
}
