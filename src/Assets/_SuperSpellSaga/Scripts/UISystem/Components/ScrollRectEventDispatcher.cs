/*
 * Re-raises drag begin and drag end on this object as UnityEvents so they can be wired up in the
 * inspector.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Components
{
    public class ScrollRectEventDispatcher : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public UnityEvent OnDragBegin = new UnityEvent();
        public UnityEvent OnDragEnd = new UnityEvent();

        public void OnBeginDrag(PointerEventData eventData)
        {
            OnDragBegin.Invoke();
        }

        /// <summary>
        /// The method is empty but still needed: the EventSystem routes begin and end drag to the
        /// object that handles IDragHandler.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            OnDragEnd.Invoke();
        }
    }
}
