/*
 * Declares Photon-related signal types, each only a typed Signal subclass whose type arguments fix
 * what a dispatch carries: a DisconnectCause for connection failures, a PhotonPlayer and/or
 * Hashtable for property updates and player joins or leaves, a short for failed room creation or
 * joins, nothing otherwise. Signals are looked up by class, so each class is its own channel even
 * when payloads match, as PhotonPlayerConnectedSignal and PhotonPlayerDisconnectedSignal show by
 * driving different commands.
 */
using UnityUtilities.Communication.Signals.impl;
using ExitGames.Client.Photon;

namespace Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Signals
{
    public class ConnectionFailedSignal : Signal<DisconnectCause>
    {
        public ConnectionFailedSignal() { }
    }

    public class ConnectToPhotonFailedSignal : Signal<DisconnectCause>
    {
        public ConnectToPhotonFailedSignal() { }
    }

    /// <summary>
    /// Hashtable resolves to the Photon client's Hashtable from the using above, not
    /// System.Collections.Hashtable.
    /// </summary>
    public class CustomPlayerPropertiesUpdatedSignal : Signal<PhotonPlayer, Hashtable>
    {
        public CustomPlayerPropertiesUpdatedSignal() { }
    }

    public class CustomRoomPropertiesUpdatedSignal : Signal<Hashtable>
    {
        public CustomRoomPropertiesUpdatedSignal() { }
    }

    public class DisconnectedFromPhotonSignal : Signal
    {
        public DisconnectedFromPhotonSignal() { }
    }

    public class JoinedLobbySignal : Signal
    {
        public JoinedLobbySignal() { }
    }

    public class JoinedRoomSignal : Signal
    {
        public JoinedRoomSignal() { }
    }

    public class LeftLobbySignal : Signal
    {
        public LeftLobbySignal() { }
    }

    public class LeftRoomSignal : Signal
    {
        public LeftRoomSignal() { }
    }

    public class PhotonPlayerConnectedSignal : Signal<PhotonPlayer>
    {
        public PhotonPlayerConnectedSignal() { }
    }

    public class PhotonPlayerDisconnectedSignal : Signal<PhotonPlayer>
    {
        public PhotonPlayerDisconnectedSignal() { }
    }

    public class RandomRoomJoinFailedSignal : Signal<short>
    {
        public RandomRoomJoinFailedSignal() { }
    }

    public class RoomCreatedSignal : Signal
    {
        public RoomCreatedSignal() { }
    }

    public class RoomCreationFailedSignal : Signal<short>
    {
        public RoomCreationFailedSignal() { }
    }

    public class RoomJoinFailedSignal : Signal<short>
    {
        public RoomJoinFailedSignal() { }
    }

    public class RoomListUpdatedSignal : Signal
    {
        public RoomListUpdatedSignal() { }
    }
}
