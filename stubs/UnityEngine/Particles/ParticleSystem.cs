// Stand-in for the Unity engine's ParticleSystem: the particle system; nothing is drawn or played, it keeps the values set on it.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
    }
}
