// Stand-in for the Unity engine's CustomSampler: a named profiler sample; nothing is measured here.
namespace UnityEngine.Profiling
{
    public sealed class CustomSampler
    {
        private CustomSampler(string name)
        {
            this.name = name;
        }

        public string name { get; }

        public static CustomSampler Create(string name)
        {
            return new CustomSampler(name);
        }

        public void Begin()
        {
        }

        public void End()
        {
        }
    }
}
