// Stand-in for the Unity engine's ContentSizeFitter: a component that can be enabled and disabled; no size is computed.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ContentSizeFitter : UIBehaviour
    {
    }
}
