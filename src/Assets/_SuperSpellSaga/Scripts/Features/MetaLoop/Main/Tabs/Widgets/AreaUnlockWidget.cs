/*
 * Shows an area's localized name with an animated reveal and hides it again. Each method is a
 * coroutine, so a caller can yield on Show and then on Hide to sequence the banner.
 */
using System.Collections;
using Assets.GameToolBox.UnityUtilities.Animation.AnimationEvents;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using Galbezo.Scripts.Logger;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Widgets
{
	public class AreaUnlockWidget : AWidget
	{
		[SerializeField]
		private LocalizedTextComponent areaNameTxt;
		[SerializeField]
		private Animator animator;

		public IEnumerator Show(AreaDefinition area)
		{
			areaNameTxt.SetText(new LocalizedText(area.AreaName));
			animator.SetBool("IsVisible", true);
			// Waits on layer 0 only, and ends when "Visible" is entered, not when its clip
			// finishes.
			yield return new WaitForAnimationStateEnter(animator, "Visible", 0);
		}

		public IEnumerator Hide()
		{
			animator.SetBool("IsVisible", false);
			yield return new WaitForAnimationStateEnter(animator, "Hidden", 0);
		}
	}
}
