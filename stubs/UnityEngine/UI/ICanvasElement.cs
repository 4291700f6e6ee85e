// Stand-in for the Unity engine's ICanvasElement: a UI element that the canvas rebuilds.
namespace UnityEngine.UI
{
    public interface ICanvasElement
    {
    }
}
