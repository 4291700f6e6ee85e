/*
 * Describes a trigger parameter, where Activate chooses whether applying it sets the trigger or
 * clears it. The constructor is private, so code builds instances through Create.
 */
using UnityEngine;

namespace UnityUtilities.Animation.Parameters
{
    [System.Serializable]
    public class TriggerAnimatorParameter : AAnimatorParameter
    {
        public bool Activate;

        private TriggerAnimatorParameter()
        {
        }

        public static TriggerAnimatorParameter Create(string parameterName, bool activate)
        {
            return new TriggerAnimatorParameter()
            {
                ParameterName = parameterName,
                Activate = activate
            };
        }

        /// <summary>
        /// With Activate set to false, the trigger is reset instead, which cancels a trigger that
        /// was set but not yet consumed by a transition.
        /// </summary>
        protected override void Apply(Animator animator)
        {
            if (Activate)
            {
                animator.SetTrigger(parameterName);
            }
            else
            {
                animator.ResetTrigger(parameterName);
            }
        }
    }
}
