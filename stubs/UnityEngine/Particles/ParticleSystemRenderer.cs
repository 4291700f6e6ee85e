// Stand-in for the Unity engine's ParticleSystemRenderer: the particle system's renderer; nothing is drawn or played, it keeps the values set on it.
namespace UnityEngine
{
    public class ParticleSystemRenderer : Renderer
    {
    }
}
