// Stand-in for the native plugins' game-services user: the player's id and display name there,
// both empty while no one is signed in.
namespace VoxelBusters.NativePlugins
{
    public class User
    {
        internal User()
        {
        }

        public string Identifier { get; }

        public string Alias { get; }
    }
}
