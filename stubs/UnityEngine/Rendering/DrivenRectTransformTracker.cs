// Stand-in for the Unity engine's DrivenRectTransformTracker: marks rect-transform values as driven by a component. Driving only locks them in the editor, so there is nothing to keep.
namespace UnityEngine
{
    public struct DrivenRectTransformTracker
    {
        public void Add(Object driver, RectTransform rectTransform, DrivenTransformProperties drivenProperties)
        {
        }

        public void Clear()
        {
        }
    }
}
