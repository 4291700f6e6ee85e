// Stand-in for the multiplayer service client's SerializeMethod (ExitGames.Client.Photon): turns an
// object of a registered custom type into bytes.
namespace ExitGames.Client.Photon
{
    public delegate byte[] SerializeMethod(object customObject);
}
