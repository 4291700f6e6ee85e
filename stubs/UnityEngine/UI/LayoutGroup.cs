// Stand-in for the Unity engine's LayoutGroup: the base of the UI layout groups, on a RectTransform; no layout is computed.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
    }
}
