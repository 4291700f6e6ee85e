using Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Components.Common.Components
{
    /// <summary>
    /// Turns PUN callbacks into global signals, so the rest of the game never derives from
    /// PunBehaviour itself.
    /// </summary>
    public class PhotonCallbackComponent : Photon.PunBehaviour
    {
        public PhotonCallbackComponent()
        {
        }


        #region CONNECTION GENERAL

        public override void OnCustomAuthenticationFailed(string debugMessage)
        {
            PhotonLog.Log($"Custom authentification failed: {debugMessage}");
        }
        
        public override void OnConnectedToMaster()
        {
            base.OnConnectedToMaster();
            PhotonLog.Log("Connected to master");
        }

        public override void OnConnectedToPhoton()
        {
            PhotonLog.Log("Connected to photon");
        }

        public override void OnConnectionFail(DisconnectCause cause)
        {
            PhotonLog.Log($"Connection failed: {cause}");
            GlobalContext.GetSignal<ConnectionFailedSignal>().Dispatch(cause);
        }

        // Called if a Photon connection can't be established at all. Offline mode and DNS/IP problems can cause this.
        public override void OnFailedToConnectToPhoton(DisconnectCause cause)
        {
            PhotonLog.Log($"Failed to connect to photon: {cause}");
            GlobalContext.GetSignal<ConnectToPhotonFailedSignal>().Dispatch(cause);
        }

        // Triggered when the local client is Disconnected from the Photon realtime servers. 
        public override void OnDisconnectedFromPhoton()
        {
            PhotonLog.Log("Disconnected to photon");
            GlobalContext.GetSignal<DisconnectedFromPhotonSignal>().Dispatch();
        }
        #endregion

        #region CONNECTION TO LOBBY

        public override void OnJoinedLobby()
        {
            PhotonLog.Log($"Joined lobby {PhotonNetwork.lobby.Name}");
            GlobalContext.GetSignal<JoinedLobbySignal>().Dispatch();
        }

        public override void OnLeftLobby()
        {
            PhotonLog.Log("Left lobby");
            GlobalContext.GetSignal<LeftLobbySignal>().Dispatch();
        }
        #endregion
        
        #region ROOMS

        public override void OnCreatedRoom()
        {
            PhotonLog.Log($"Created room");
            GlobalContext.GetSignal<RoomCreatedSignal>().Dispatch();
        }

        // Called when this client tried to create a room but failed. Maybe the room existed (arguably unlikely) or
        // the Master Server had technical issues.
        // "codeAndMsg[0]" If a room with the same name already exists on the Master Server, this will be the ReturnCode for
        // it: PhotonNetwork.ServerSettings.AppID.RoomExistsResultCode. Other failures must be handled based on OperationResponse.ReturnCode.
        // "codeAndMsg[1]" error description
        public override void OnPhotonCreateRoomFailed(object[] codeAndMsg)
        {
            PhotonLog.Log($"Creating room failed");
            // The error code is passed on as a short, which assumes Photon boxes codeAndMsg[0] as
            // a short. Any other boxed type throws here.
            GlobalContext.GetSignal<RoomCreationFailedSignal>().Dispatch((short) codeAndMsg[0]);
        }

        // Called when joining a random room failed. This can be because:
        // all random matching rooms are full
	    // no rooms are available ("open" and "visible")
        public override void OnPhotonRandomJoinFailed(object[] codeAndMsg)
        {
            PhotonLog.Log($"Joining random room failed: {codeAndMsg[0]} -> {codeAndMsg[1]}");
            GlobalContext.GetSignal<RandomRoomJoinFailedSignal>().Dispatch((short) codeAndMsg[0]);
        }

        // Called when this client tried to join a room but failed. Maybe the room is full, was removed or never existed.
        // "codeAndMsg[0]" error code
        // "codeAndMsg[1]" error description
        public override void OnPhotonJoinRoomFailed(object[] codeAndMsg)
        {
            // Unlike the other callbacks this one does not log, but it calls the base method.
            base.OnPhotonJoinRoomFailed(codeAndMsg);
            GlobalContext.GetSignal<RoomJoinFailedSignal>().Dispatch((short) codeAndMsg[0]);

        }

        // Called when the local user/client sucuessfully joined a room.
        public override void OnJoinedRoom()
        {
            PhotonLog.Log($"Joined room: {PhotonNetwork.room.Name}");
            GlobalContext.GetSignal<JoinedRoomSignal>().Dispatch();
        }

        // Called when the local user/client has left a room.
        public override void OnLeftRoom()
        {
            PhotonLog.Log("Left room");
            GlobalContext.GetSignal<LeftRoomSignal>().Dispatch();
        }

        public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
        {
            PhotonLog.Log($"Player connected: {newPlayer.NickName}");
            GlobalContext.GetSignal<PhotonPlayerConnectedSignal>().Dispatch(newPlayer);
        }

        public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
        {
            PhotonLog.Log($"Player disconnected: {otherPlayer.NickName}");
            GlobalContext.GetSignal<PhotonPlayerDisconnectedSignal>().Dispatch(otherPlayer);
        }

        // Triggered when the lobby sends an updated list of available rooms to your client. 
        public override void OnReceivedRoomListUpdate()
        {
            PhotonLog.Log("Room list updated");
            GlobalContext.GetSignal<RoomListUpdatedSignal>().Dispatch();
        }

        /// <summary>
        /// This is only logged; no signal is sent on a master client change.
        /// </summary>
        public override void OnMasterClientSwitched(PhotonPlayer newMasterClient)
        {
            PhotonLog.Log($"Master client switched to: {newMasterClient.NickName}");
        }

        // Called when custom room properties changed.
        public override void OnPhotonCustomRoomPropertiesChanged(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
        {
            PhotonLog.Log("Custom room properties updated");
            GlobalContext.GetSignal<CustomRoomPropertiesUpdatedSignal>().Dispatch(propertiesThatChanged);
        }
        #endregion
        
        #region PLAYERS AND CUSTOM PROPERTIES

        // Called when custom player properties changed.
        public override void OnPhotonPlayerPropertiesChanged(object[] playerAndUpdatedProps)
        {
            // PUN packs this as [player, changed properties], and the indices are relied on here.
            PhotonPlayer player = (PhotonPlayer)playerAndUpdatedProps[0];
            PhotonLog.Log($"Custom player properties updated: {player.NickName}");
            GlobalContext.GetSignal<CustomPlayerPropertiesUpdatedSignal>().Dispatch(player, (ExitGames.Client.Photon.Hashtable) playerAndUpdatedProps[1]);
        }
        #endregion
    }
}
