using Assets._SuperSpellSaga.Scripts.Features.Multiplayer;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Common.Entities;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests.Multiplayer
{
    /// <summary>
    /// The multiplayer client runs on the engine stand-in's frames, whose state is static, so these
    /// tests share the engine tests' collection and leave the client disconnected.
    /// </summary>
    [Collection("Engine")]
    public class PhotonEventTests
    {
        [Fact]
        public void RegisteredVoTravelsAsAnEventAndComesBackEqual()
        {
            PhotonSerializer.RegisterType(new PlayerId.Serializer());
            PhotonNetwork.offlineMode = true;
            Assert.True(PhotonNetwork.CreateRoom(null, new RoomOptions { MaxPlayers = 2 }, TypedLobby.Default));
            var photonEvent = new PhotonEvent<PlayerId>(200);
            try
            {
                var sent = new PlayerId("player-7");
                PlayerId received = null;
                photonEvent.EventSignal.AddListener((id, senderId) => received = id);

                Assert.True(photonEvent.Dispatch(sent, true));
                Frames.Run(3);

                Assert.Equal(sent, received);
                Assert.NotSame(sent, received);
            }
            finally
            {
                photonEvent.Dispose();
                Frames.Disconnect();
            }
        }
    }
}
