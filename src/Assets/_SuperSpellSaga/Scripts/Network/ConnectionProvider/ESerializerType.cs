/*
 * Serializer choices; Json is the only member, so it is also the default.
 */
namespace  Assets._SuperSpellSaga.Scripts.Network.ConnectionProvider
{
    public enum ESerializerType
    {
        Json
    }
}
