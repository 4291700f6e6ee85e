// Stand-in for the native plugins' entry point: the device's game services and cloud store, both
// not available in this build.
namespace VoxelBusters.NativePlugins
{
    public static class NPBinding
    {
        public static GameServices GameServices { get; } = new GameServices();

        public static CloudServices CloudServices { get; } = new CloudServices();
    }
}
