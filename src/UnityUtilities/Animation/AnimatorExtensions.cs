/*
 * Extension methods on Animator that route their work through helper components on the same
 * GameObject. Adding an event listener obtains an AnimatorEventDispatcher through
 * RequireComponent, while removing one only looks the dispatcher up. The Safe parameter setters go
 * through an AdvancedAnimator obtained the same way. State names are converted with
 * Animator.StringToHash, so the string and hash overloads address the same entries.
 */
using System;
using Assets.GameToolBox.UnityUtilities.Animation.AnimationEvents;
using UnityEngine;
using UnityUtilities.Animation.AnimationEvents;
using UnityUtilities.Animation.AnimationEvents.Helpers;
using UnityUtilities.Extensions;

namespace UnityUtilities.Animation
{
    public static class AnimatorExtensions
    {
		#region Events

		public static void AddEventListener(this Animator animator, 
			EAnimatorStateEventTypes eventType, string stateName, Action listener)
		{
			// This hash matches the short name hash that state events report, so a callback
			// registered for "Run" fires for the state named Run.
			var hash = Animator.StringToHash(stateName);
			animator.AddEventListener(eventType, hash, listener);
		}

		public static void AddEventListener(this Animator animator, 
			EAnimatorStateEventTypes eventType, int stateNameHash, Action listener)
		{
			var eventDispatcher = animator.RequireComponent<AnimatorEventDispatcher>();
			eventDispatcher.AddListener(eventType, stateNameHash, listener);
		}

		public static void RemoveEventListener(this Animator animator, 
			EAnimatorStateEventTypes eventType, string stateName, Action listener)
		{
			var hash = Animator.StringToHash(stateName);
			animator.RemoveEventListener(eventType, hash, listener);
		}

		public static void RemoveEventListener(this Animator animator, 
			EAnimatorStateEventTypes eventType, int stateNameHash, Action listener)
		{
			// Uses GetComponent rather than RequireComponent, so removing a listener never adds a
			// dispatcher; when none is present, there is nothing to remove.
			var eventDispatcher = animator.GetComponent<AnimatorEventDispatcher>();
			if (eventDispatcher != null)
			{
				eventDispatcher.RemoveListener(eventType, stateNameHash, listener);
			}
		}

		#endregion
		
		public static void SetTriggerSafe(this Animator animator, string trigger)
        {
            var advancedAnimator = animator.RequireComponent<AdvancedAnimator>();
            advancedAnimator.SetTrigger(trigger);
        }

        public static void SetIntegerSafe(this Animator animator, string parameterName, int value)
        {
            var advancedAnimator = animator.RequireComponent<AdvancedAnimator>();
            advancedAnimator.SetInteger(parameterName, value);
        }

        public static void SetFloatSafe(this Animator animator, string parameterName, float value)
        {
            var advancedAnimator = animator.RequireComponent<AdvancedAnimator>();
            advancedAnimator.SetFloat(parameterName, value);
        }

        public static void SetBoolSafe(this Animator animator, string parameterName, bool value)
        {
            var advancedAnimator = animator.RequireComponent<AdvancedAnimator>();
            advancedAnimator.SetBool(parameterName, value);
        }

        /// <summary>
        /// Waits the full length of the state that is current at call time, however far it has
        /// already played. For example, a 1.5 second state that is half finished still yields a 1.5
        /// second wait.
        /// </summary>
        public static YieldInstruction WaitForClipEnd(this Animator animator, int layer = 0)
        {
            var clipDuration = animator.GetCurrentAnimatorStateInfo(layer).length;
            return new WaitForSeconds(clipDuration);
        }
    }
}
