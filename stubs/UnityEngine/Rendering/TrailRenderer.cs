// Stand-in for the Unity engine's TrailRenderer: keeps its settings; no trail is made or drawn, so Clear has nothing to remove.
namespace UnityEngine
{
    public class TrailRenderer : Renderer
    {
        public void Clear()
        {
        }
    }
}
