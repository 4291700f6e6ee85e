/*
 * Defines a main menu tutorial that leads the player from the map tab to the shop and waits until
 * keys count as collected. IsReadyToStart and HasCollectedKeys both read the profile's
 * next-hero-keys timer. The sequence may start only while that timer is zero or less, and it
 * counts as done once the timer is above zero. After reporting completion it waits for the main
 * dialog to become interactable and then plays the closing dialog.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.General;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.MainMenu;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Definitions.Menu
{
	[CreateAssetMenu(fileName = "Tutorial_", menuName = "SuperSpellSaga/Tutorial/Menu/07 CollectKeys", order = 1)]
	public class MainMenuTutorialCollectKeys : AMainMenuTutorialSequenceDefinition
	{
		[SerializeField]
		TutorialUIPanelScript uiPanel;

		[SerializeField]
		DialogueTutorialStep openDialog;

		[SerializeField]
		DialogueTutorialStep closingDialog;

		[SerializeField]
		TutorialUiContextPanelScript openShopContext;

		public override System.Collections.Generic.IEnumerable<api.ITutorialStep> GetTutorialSteps(Controllers.api.ITutorialController controller)
		{
			yield return new WaitForMainDialogTabTutorialStep (EMainDialogTabs.Map, true);
			yield return openDialog;
			// With a null title and text, this step only points at the shop context panel.
			yield return new GuidedUiTutorialStep (uiPanel, null, null, openShopContext, null, null, null, null);
			yield return new WaitForMainDialogTabTutorialStep (EMainDialogTabs.Shop, true);
			yield return new GuidedUiTutorialStep (uiPanel, "tutorial_collectkeys_hint1_title", "tutorial_collectkeys_hint1_text", null, null, HasCollectedKeys, null, null);
			// Waits on the same check again, so the sequence cannot pass this point until the
			// timer is above zero, however the hint step above ended.
			yield return new GroupedTutorialStep (WaitForKeysCollected());
			// Completion is reported before the delay and the closing dialog.
			yield return new NotifyFinishedTutorialStep ();
			yield return new DelayTutorialStep (2.5f);
			yield return new WaitForMenuInteractibleTutorialStep<MainDialog> ();
			yield return closingDialog;
		}

		System.Collections.IEnumerator WaitForKeysCollected(){
			while (!HasCollectedKeys ()) {
				yield return null;
			}
		}

		static bool HasCollectedKeys(){
			return GlobalContext.GetModel<IGameState>().Profile.NextHeroKeysTimeLeft.Value > 0;
		}

		public override bool IsReadyToStart()
		{
			var profile = GlobalContext.GetModel<IGameState>().Profile;
			var character = profile.ActiveCharacter;
			// All four conditions must hold. For example, a level 2 character with 0 keys and a
			// timer of 0 qualifies, while a level 1 character, or one holding any keys, does not.
			if (character != null && character.Level > 1 && character.Keys == 0 && profile.NextHeroKeysTimeLeft.Value <= 0)
			{
				return true;
			}
			return false;
		}
	}
}
