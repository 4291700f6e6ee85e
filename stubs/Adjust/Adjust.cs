// Stand-in for the Adjust SDK's component and static entry points (ad attribution): events are
// accepted and dropped; the enabled switch keeps the value last set.
namespace com.adjust.sdk
{
    using UnityEngine;

    public class Adjust : MonoBehaviour
    {
        private static bool trackingOn = true;

        public static bool isEnabled()
        {
            return trackingOn;
        }

        public static void setEnabled(bool enabled)
        {
            trackingOn = enabled;
        }

        public static void trackEvent(AdjustEvent adjustEvent)
        {
        }
    }
}
