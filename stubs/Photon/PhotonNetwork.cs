// Stand-in for the multiplayer service's PhotonNetwork: the client's static entry point, as against a
// service where no other player is online. Going online works: a connection attempt reaches the master
// server on the next frame (no lobby is ever joined); a random join finds no room
// (OnPhotonRandomJoinFailed); CreateRoom makes a room that holds the local player alone, and nobody
// joins; leaving a room goes back to the master server. Offline mode works too: the client counts as
// connected to a master server, and CreateRoom and JoinRandomRoom make and join a room on this machine
// with the local player alone in it. In a room, RaiseEvent brings the event back to the OnEventCall
// subscribers (its content written and read through the registered custom types, as over the network)
// and RPCs run on the local views. Only a test's own call (SimulateConnectionFailure) makes a connection
// attempt fail, with OnFailedToConnectToPhoton. Callbacks are sent by name to the scene's MonoBehaviours
// on the next frame; those of a disconnect and of turning offline mode on at once, as the client sends
// them itself.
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

    /// <summary>The service's error code for a random join that finds no room.</summary>
    private const short NoRandomMatchFound = 32760;

    private static readonly PhotonPlayer localPlayer = new PhotonPlayer(true);

    private static bool isOffline;
    private static bool isOnline;
    private static bool isConnecting;
    private static bool failNextConnection;
    private static Room currentRoom;

    /// <summary>
    /// Turning it on connects to a master server of this machine (OnConnectedToMaster at once); turning
    /// it off drops the local room and the offline connection without a callback.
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

            isOffline = value;
            if (value)
            {
                isConnecting = false;
                PhotonCallbacks.SendNow("OnConnectedToMaster");
            }
            else if (currentRoom != null)
            {
                ExitRoom();
            }
        }
    }

    public static bool autoJoinLobby { get; set; } = true;

    public static bool automaticallySyncScene { get; set; }

    /// <summary>Connected to the service's master server (or a room of it), or in offline mode.</summary>
    public static bool connected => isOffline || isOnline;

    public static bool connectedAndReady => connected;

    /// <summary>True from a connection attempt until it is answered.</summary>
    public static bool connecting => isConnecting;

    public static ConnectionState connectionState =>
        connected ? ConnectionState.Connected : isConnecting ? ConnectionState.Connecting : ConnectionState.Disconnected;

    /// <summary>In the service's lobby: never, no lobby is joined.</summary>
    public static bool insideLobby => false;

    public static TypedLobby lobby { get; } = TypedLobby.Default;

    public static PhotonPlayer player => localPlayer;

    /// <summary>The players of the current room (the local player alone), or none outside a room.</summary>
    public static PhotonPlayer[] playerList => currentRoom == null ? new PhotonPlayer[0] : currentRoom.Players.ToArray();

    public static Room room => currentRoom;

    public static bool inRoom => currentRoom != null;

    /// <summary>In offline mode, or in a room, the local client is alone, so it is the master client.</summary>
    public static bool isMasterClient => isOffline || currentRoom != null;

    /// <summary>
    /// For tests only: the next connection attempt fails on the next frame with
    /// OnFailedToConnectToPhoton, as when the service can't be reached. Nothing in the game or its
    /// start calls it.
    /// </summary>
    public static void SimulateConnectionFailure()
    {
        failNextConnection = true;
    }

    /// <summary>Starts a connection attempt, which reaches the master server on the next frame. Turns offline mode off.</summary>
    public static bool ConnectUsingSettings(string gameVersion)
    {
        return StartConnecting("ConnectUsingSettings");
    }

    /// <summary>Starts a connection attempt, which reaches the master server on the next frame. Turns offline mode off.</summary>
    public static bool ReconnectAndRejoin()
    {
        return StartConnecting("ReconnectAndRejoin");
    }

    /// <summary>
    /// Stops a connection attempt, or leaves the service or offline mode: the room (OnLeftRoom) and the
    /// connection (OnDisconnectedFromPhoton), reported at once.
    /// </summary>
    public static void Disconnect()
    {
        isConnecting = false;
        if (!connected)
        {
            return;
        }

        isOffline = false;
        isOnline = false;
        if (currentRoom != null)
        {
            ExitRoom();
            PhotonCallbacks.SendNow("OnLeftRoom");
        }
        PhotonCallbacks.SendNow("OnDisconnectedFromPhoton");
    }

    /// <summary>
    /// Makes a room that holds the local player alone and joins it (OnCreatedRoom, then OnJoinedRoom, on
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
    /// On the service no other player has a room, so the join fails (OnPhotonRandomJoinFailed on the next
    /// frame). In offline mode no other rooms exist, so this makes a room on this machine and joins it
    /// (OnJoinedRoom on the next frame). Returns false when not connected or already in a room.
    /// </summary>
    public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers,
        MatchmakingMode matchingType, TypedLobby typedLobby, string sqlLobbyFilter)
    {
        if (!CanEnterRoom("JoinRandomRoom"))
        {
            return false;
        }

        if (isOnline)
        {
            PhotonCallbacks.Send("OnPhotonRandomJoinFailed", new object[] { new object[] { NoRandomMatchFound, "No match found" } });
            return true;
        }

        EnterRoom(new Room(Guid.NewGuid().ToString(), null));
        PhotonCallbacks.Send("OnJoinedRoom");
        return true;
    }

    /// <summary>
    /// Leaves the current room (OnLeftRoom on the next frame), on the service back to the master server;
    /// false outside a room.
    /// </summary>
    public static bool LeaveRoom()
    {
        if (currentRoom == null)
        {
            Debug.LogWarning("LeaveRoom: the client is in no room.");
            return false;
        }

        ExitRoom();
        PhotonCallbacks.Send("OnLeftRoom");
        if (isOnline)
        {
            PhotonCallbacks.Enqueue(ReachMaster);
        }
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
        if (isConnecting || isOnline)
        {
            Debug.LogWarning(call + ": the client is connecting or connected already.");
            return false;
        }

        if (isOffline)
        {
            Debug.LogWarning(call + " turns offline mode off.");
            offlineMode = false;
        }

        isConnecting = true;
        PhotonCallbacks.Enqueue(failNextConnection ? (Action)FailConnecting : Connect);
        failNextConnection = false;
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

    private static void Connect()
    {
        if (!isConnecting)
        {
            return;
        }

        isConnecting = false;
        isOnline = true;
        PhotonCallbacks.SendNow("OnConnectedToPhoton");
        ReachMaster();
    }

    /// <summary>On the master server: OnConnectedToMaster.</summary>
    private static void ReachMaster()
    {
        if (!isOnline || currentRoom != null)
        {
            return;
        }

        PhotonCallbacks.SendNow("OnConnectedToMaster");
    }

    private static bool CanEnterRoom(string call)
    {
        if (!connected)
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
