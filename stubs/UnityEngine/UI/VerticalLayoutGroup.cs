// Stand-in for the Unity engine's VerticalLayoutGroup: the layout group the shipped views' lists use; no layout is computed.
namespace UnityEngine.UI
{
    public class VerticalLayoutGroup : LayoutGroup
    {
    }
}
