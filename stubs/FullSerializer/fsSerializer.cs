// Stand-in for the FullSerializer library's fsSerializer. The game names the FullSerializer
// namespace in a using directive but calls none of its members; a namespace exists for the
// compiler only once a type is in it, so the serializer class stands here without members.
namespace FullSerializer
{
    /// <summary>
    /// The serializer; the game calls none of its members.
    /// </summary>
    public class fsSerializer
    {
    }
}
