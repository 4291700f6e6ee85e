// Stand-in for the Unity engine's ParticleSystemRenderer: a renderer that keeps its settings; nothing is drawn.
namespace UnityEngine
{
    public class ParticleSystemRenderer : Renderer
    {
    }
}
