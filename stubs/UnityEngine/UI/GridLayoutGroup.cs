// Stand-in for the Unity engine's GridLayoutGroup: the layout group that lays its children out in a grid; no layout is computed.
namespace UnityEngine.UI
{
    public class GridLayoutGroup : LayoutGroup
    {
    }
}
