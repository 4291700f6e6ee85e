// Stand-in for the multiplayer service's PhotonNetwork: the client's static entry point.
// Offline mode works for real: the client counts as connected to the master server, CreateRoom and
// JoinRandomRoom make and join a room on this machine with the local player alone in it, RaiseEvent
// brings the event back to the OnEventCall subscribers (its content written and read through the
// registered custom types, as over the network) and RPCs run on the local views. Going online never
// works: a connection attempt fails on the next frame with OnFailedToConnectToPhoton, and connected
// stays false. Callbacks are sent by name to the scene's MonoBehaviours on the next frame.
using System;
using ExitGames.Client.Photon;
using UnityEngine;

public static class PhotonNetwork
{
    public delegate void EventCallback(byte eventCode, object content, int senderId);

    /// <summary>Gets every event raised in the room, on the frame after it was raised.</summary>
    public static event EventCallback OnEventCall;

    /// <summary>The number the local player gets in a room; it is the room's first and only player.</summary>
    private const int LocalPlayerId = 1;

    private static readonly PhotonPlayer localPlayer = new PhotonPlayer(true);

    private static bool isOffline;
    private static bool isConnecting;
    private static Room currentRoom;

    /// <summary>
    /// Turning it on connects to a master server of this machine (OnConnectedToMaster on the next
    /// frame); turning it off leaves the local room and disconnects.
    /// </summary>
    public static bool offlineMode
    {
        get => isOffline;
        set
        {
            if (value == isOffline)
            {
                return;
            }

            if (value)
            {
                isConnecting = false;
                isOffline = true;
                PhotonCallbacks.Send("OnConnectedToMaster");
            }
            else
            {
                LeaveOfflineMode();
            }
        }
    }

    public static bool autoJoinLobby { get; set; } = true;

    public static bool automaticallySyncScene { get; set; }

    /// <summary>Connected only in offline mode: no server can be reached.</summary>
    public static bool connected => isOffline;

    public static bool connectedAndReady => isOffline;

    /// <summary>True from a connection attempt until its failure is reported.</summary>
    public static bool connecting => isConnecting;

    public static ConnectionState connectionState =>
        isOffline ? ConnectionState.Connected : isConnecting ? ConnectionState.Connecting : ConnectionState.Disconnected;

    /// <summary>Lobbies are on the server, so the client is never in one.</summary>
    public static bool insideLobby => false;

    public static TypedLobby lobby { get; } = TypedLobby.Default;

    public static PhotonPlayer player => localPlayer;

    /// <summary>The players of the current room (the local player alone), or none outside a room.</summary>
    public static PhotonPlayer[] playerList => currentRoom == null ? new PhotonPlayer[0] : currentRoom.Players.ToArray();

    public static Room room => currentRoom;

    public static bool inRoom => currentRoom != null;

    /// <summary>In offline mode the local client is alone, so it is the master client.</summary>
    public static bool isMasterClient => isOffline;

    /// <summary>Starts a connection attempt, which fails on the next frame. Turns offline mode off.</summary>
    public static bool ConnectUsingSettings(string gameVersion)
    {
        return StartConnecting("ConnectUsingSettings");
    }

    /// <summary>Starts a connection attempt, which fails on the next frame. Turns offline mode off.</summary>
    public static bool ReconnectAndRejoin()
    {
        return StartConnecting("ReconnectAndRejoin");
    }

    /// <summary>Leaves offline mode (and its room) or stops a connection attempt.</summary>
    public static void Disconnect()
    {
        if (isOffline)
        {
            LeaveOfflineMode();
        }

        isConnecting = false;
    }

    /// <summary>
    /// In offline mode, makes a room on this machine and joins it (OnCreatedRoom, then OnJoinedRoom, on
    /// the next frame). Returns false when not connected or already in a room.
    /// </summary>
    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!CanEnterRoom("CreateRoom"))
        {
            return false;
        }

        EnterRoom(new Room(roomName ?? Guid.NewGuid().ToString(), roomOptions));
        PhotonCallbacks.Send("OnCreatedRoom");
        PhotonCallbacks.Send("OnJoinedRoom");
        return true;
    }

    public static bool JoinRandomRoom()
    {
        return JoinRandomRoom(null, 0, MatchmakingMode.FillRoom, null, null);
    }

    /// <summary>
    /// In offline mode no other rooms exist, so this makes a room on this machine and joins it
    /// (OnJoinedRoom on the next frame). Returns false when not connected or already in a room.
    /// </summary>
    public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers,
        MatchmakingMode matchingType, TypedLobby typedLobby, string sqlLobbyFilter)
    {
        if (!CanEnterRoom("JoinRandomRoom"))
        {
            return false;
        }

        EnterRoom(new Room(Guid.NewGuid().ToString(), null));
        PhotonCallbacks.Send("OnJoinedRoom");
        return true;
    }

    /// <summary>Leaves the current room (OnLeftRoom on the next frame); false outside a room.</summary>
    public static bool LeaveRoom()
    {
        if (currentRoom == null)
        {
            Debug.LogWarning("LeaveRoom: the client is in no room.");
            return false;
        }

        ExitRoom();
        PhotonCallbacks.Send("OnLeftRoom");
        return true;
    }

    /// <summary>
    /// Sends an event to the room. Its content is written at once (it must be plain values or registered
    /// custom types) and read back for the OnEventCall subscribers on the next frame, with the local
    /// player as sender. Returns false outside a room.
    /// </summary>
    public static bool RaiseEvent(byte eventCode, object eventContent, bool sendReliable, RaiseEventOptions options)
    {
        if (currentRoom == null)
        {
            Debug.LogWarning("RaiseEvent: the event " + eventCode + " is not sent, the client is in no room.");
            return false;
        }

        var data = LoopbackProtocol.Serialize(eventContent);
        var senderId = localPlayer.ID;
        PhotonCallbacks.Enqueue(() => OnEventCall?.Invoke(eventCode, LoopbackProtocol.Deserialize(data), senderId));
        return true;
    }

    private static bool StartConnecting(string call)
    {
        if (isConnecting)
        {
            Debug.LogWarning(call + ": a connection attempt is under way already.");
            return false;
        }

        if (isOffline)
        {
            Debug.LogWarning(call + " turns offline mode off.");
            LeaveOfflineMode();
        }

        isConnecting = true;
        PhotonCallbacks.Enqueue(FailConnecting);
        return true;
    }

    private static void FailConnecting()
    {
        if (!isConnecting)
        {
            return;
        }

        isConnecting = false;
        Debug.LogWarning("No connection to the multiplayer service can be made.");
        PhotonCallbacks.SendNow("OnFailedToConnectToPhoton", DisconnectCause.ExceptionOnConnect);
    }

    private static void LeaveOfflineMode()
    {
        isOffline = false;
        if (currentRoom != null)
        {
            ExitRoom();
            PhotonCallbacks.Send("OnLeftRoom");
        }
        PhotonCallbacks.Send("OnDisconnectedFromPhoton");
    }

    private static bool CanEnterRoom(string call)
    {
        if (!isOffline)
        {
            Debug.LogWarning(call + ": the client is not connected to a master server.");
            return false;
        }

        if (currentRoom != null)
        {
            Debug.LogWarning(call + ": leave the room \"" + currentRoom.Name + "\" first.");
            return false;
        }

        return true;
    }

    private static void EnterRoom(Room newRoom)
    {
        currentRoom = newRoom;
        localPlayer.ID = LocalPlayerId;
        currentRoom.Players.Add(localPlayer);
    }

    private static void ExitRoom()
    {
        currentRoom.Players.Remove(localPlayer);
        currentRoom = null;
        localPlayer.ID = -1;
    }
}
