/*
 * Tells whether a gesture over the GUI picked the target object or one of its children; an
 * inactive or null target, or a gesture off the GUI, gives false.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Extensions
{
    public static class GestureExtensions
    {
        public static bool IsOverUIGameObject(this Gesture gesture, GameObject target)
        {
            if (gesture.isOverGui && target != null && target.activeInHierarchy)
            {
                if (gesture.pickedUIElement == target ||
                    gesture.pickedUIElement.transform.IsChildOf(target.transform))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
