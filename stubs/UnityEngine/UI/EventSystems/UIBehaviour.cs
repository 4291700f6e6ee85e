// Stand-in for the Unity engine's UIBehaviour: the base of the UI components, with the overridable lifecycle and layout messages; nothing is drawn.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnRectTransformDimensionsChange()
        {
        }

        protected virtual void OnTransformParentChanged()
        {
        }

        protected virtual void OnDidApplyAnimationProperties()
        {
        }

        /// <summary>
        /// Called by a RectTransform on its own object when its size changed.
        /// </summary>
        internal void RaiseRectTransformDimensionsChange()
        {
            OnRectTransformDimensionsChange();
        }
    }
}
