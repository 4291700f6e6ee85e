// Stand-in for the Unity engine's LayoutRebuilder: the calls that ask for a layout pass; nothing is laid out, since nothing is drawn.
namespace UnityEngine.UI
{
    public class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }

        public static void MarkLayoutForRebuild(RectTransform rect)
        {
        }
    }
}
