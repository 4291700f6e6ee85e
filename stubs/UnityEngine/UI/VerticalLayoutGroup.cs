// Stand-in for the Unity engine's VerticalLayoutGroup: the layout group that lays its children out in a column; no layout is computed.
namespace UnityEngine.UI
{
    public class VerticalLayoutGroup : LayoutGroup
    {
    }
}
