// Stand-in for the Unity engine's ICanvasRaycastFilter: a component that decides whether a raycast at a screen point may hit its graphic.
namespace UnityEngine
{
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}
