// Stand-in for the Unity engine's UnityEngine.Assertions.Assert. The game's files name its namespace in
// using lines but call none of its checks, so it has no members yet.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
