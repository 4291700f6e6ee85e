// Stand-in for the multiplayer service client's DeserializeMethod (ExitGames.Client.Photon): makes a
// new object of a registered custom type from the bytes its SerializeMethod wrote.
namespace ExitGames.Client.Photon
{
    public delegate object DeserializeMethod(byte[] serializedCustomObject);
}
