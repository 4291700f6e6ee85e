// Stand-in for the Unity engine's CustomSampler: a named profiler sample; nothing is measured here.
namespace UnityEngine.Profiling
{
    public sealed class CustomSampler
    {
        private CustomSampler()
        {
        }

        public static CustomSampler Create(string name)
        {
            return new CustomSampler();
        }
    }
}
