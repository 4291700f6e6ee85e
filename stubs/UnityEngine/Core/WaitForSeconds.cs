// Stand-in for the Unity engine's WaitForSeconds: a coroutine waits until that much scaled game time
// has passed on the host's frames.
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }
}
