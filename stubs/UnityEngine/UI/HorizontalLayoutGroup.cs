// Stand-in for the Unity engine's HorizontalLayoutGroup: the layout group that lays its children out in a row; no layout is computed.
namespace UnityEngine.UI
{
    public class HorizontalLayoutGroup : LayoutGroup
    {
    }
}
