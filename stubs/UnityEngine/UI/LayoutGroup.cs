// Stand-in for the Unity engine's LayoutGroup: the base of the UI layout groups; no layout is computed.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
    }
}
