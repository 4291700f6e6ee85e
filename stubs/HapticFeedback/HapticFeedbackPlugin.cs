// Stand-in for the native haptic feedback plugin: the device has no haptics in this build, so an
// impact asked for is dropped.
namespace Galbezo.HapticFeedback
{
    public static class HapticFeedbackPlugin
    {
        public static void ImpactOccured(ImpactFeedbackStyle style)
        {
        }
    }
}
