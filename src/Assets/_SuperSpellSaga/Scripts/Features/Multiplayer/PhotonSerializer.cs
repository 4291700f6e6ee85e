using ExitGames.Client.Photon;
using UnityUtilities.Persistence.Serializers.api;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer
{
    public static class PhotonSerializer
    {
        /// <summary>
        /// Starts at 1, not 0.
        /// </summary>
        private static byte currentCode = 1;

        /// <summary>
        /// Registers the serializer's type with Photon under the next free code, so values of that
        /// type can travel in events. Every client must register the same types in the same order.
        /// </summary>
        public static void RegisterType<T>(ISerializer<T> serializer)
        {
            PhotonPeer.RegisterType(typeof(T), currentCode++, serializer.Serialize, serializer.Deserialize);
        }
    }
}
