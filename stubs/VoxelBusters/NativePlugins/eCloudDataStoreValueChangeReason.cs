// Stand-in for the native plugins' reasons for an outside change of the cloud store. The store
// is not available, so it never changes and no reason is ever given.
namespace VoxelBusters.NativePlugins
{
    public enum eCloudDataStoreValueChangeReason
    {
    }
}
