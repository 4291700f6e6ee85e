// Stand-in for the Unity engine's MeshRenderer: a renderer that keeps its settings; nothing is drawn.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
