/*
 * Tells whether the object hit when the pointer was pressed is the given transform or one of its
 * descendants; returns false when the press hit nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Input
{
    public static class PointerEventDataExtensions
    {
        public static bool IsPointerInsideTransform(this PointerEventData eventData, Transform transform)
        {
            var obj = eventData.pointerPressRaycast.gameObject;
            return obj != null && (obj.transform == transform || obj.transform.IsChildOf(transform));
        }
    }
}
