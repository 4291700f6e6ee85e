// Stand-in for the Unity engine's CanvasUpdateRegistry: where UI elements ask for a rebuild; nothing is rebuilt, since nothing is drawn.
namespace UnityEngine.UI
{
    public class CanvasUpdateRegistry
    {
        public static void RegisterCanvasElementForGraphicRebuild(ICanvasElement element)
        {
        }
    }
}
