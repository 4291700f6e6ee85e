// Stand-in for the native plugins' game services (game centre / play games): not available, so
// the local user is never signed in and has no identifier or alias.
namespace VoxelBusters.NativePlugins
{
    public class GameServices
    {
        internal GameServices()
        {
        }

        public User LocalUser { get; } = new User();
    }
}
