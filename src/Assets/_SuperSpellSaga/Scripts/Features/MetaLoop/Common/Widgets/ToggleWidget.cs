/*
 * An on/off toggle whose visuals run through Animator booleans. SetState sets the state from code,
 * snaps the visuals instantly and raises no event. The user actions animate the change and invoke
 * onChanged, but only when the state actually changes.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;

using UnityEngine;
using UnityEngine.Events;

using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets
{
	public class ToggleWidget : AWidget
	{
		[SerializeField]
		private Animator animator;
		[SerializeField]
		private ToggleEvent onChanged;
		public ToggleEvent OnChanged => onChanged;
		
		public bool IsActivated { get; private set; }

		[System.Serializable]
		public class ToggleEvent : UnityEvent<bool>
		{
		}


		public void SetState(bool isActivated)
		{
			IsActivated = isActivated;
			SetIsActivated(isActivated, true);
		}

	
		private void UpdateState(bool isActivated)
		{
			// Repeated activate or deactivate calls in the same state are ignored and do not fire
			// onChanged.
			if (isActivated != IsActivated)
			{
				IsActivated = isActivated;
				SetIsActivated(isActivated, false);
				
				onChanged.Invoke(isActivated);
			}
		}

	
		public void UserActionToggle()
		{
			UpdateState(!IsActivated);
		}

	
		public void UserActionActivate()
		{
			UpdateState(true);
		}

	
		public void UserActionDeactivate()
		{
			UpdateState(false);
		}
		
		
		private void SetIsActivated(bool isActivated, bool instant)
		{
			// Instant is set before IsActivated so the transition triggered by IsActivated reads
			// the matching instant flag. The controller must define both parameters.
			animator.SetBool("Instant", instant);
			animator.SetBool("IsActivated", isActivated);
		}
	}
}
