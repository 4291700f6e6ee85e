// Stand-in for the Unity engine's BaseRaycaster: the base of the UI raycasters; no raycast is made.
namespace UnityEngine.EventSystems
{
    public abstract class BaseRaycaster : UIBehaviour
    {
    }
}
