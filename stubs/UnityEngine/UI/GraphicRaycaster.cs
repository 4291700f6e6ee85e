// Stand-in for the Unity engine's GraphicRaycaster: a component that can be enabled and disabled; no raycast is made.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GraphicRaycaster : BaseRaycaster
    {
    }
}
