// Stand-in for the multiplayer service's TypedLobby: a lobby's name and type.
public class TypedLobby
{
    /// <summary>The default lobby: no name, default type.</summary>
    public static readonly TypedLobby Default = new TypedLobby(string.Empty, LobbyType.Default);

    public TypedLobby(string name, LobbyType type)
    {
        Name = name;
        Type = type;
    }

    public string Name { get; }

    public LobbyType Type { get; }
}
