/*
 * Builds the level 3 tutorial as a lazy sequence of steps that the controller pulls one at a time
 * from GetTutorialSteps. It freezes waves, the bot and player input, then plays the opening
 * dialogue and progress banner. Next it spawns waves and shows grid paths before two guided hints,
 * each ending on a casting check. Last it releases the bot and automatic waves and waits until
 * either player is killed.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.General;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.VOs;
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Definitions.Levels
{
	/// <summary>
	/// Adds this asset to Unity's Create menu; the panels, dialogue and image are assigned in the
	/// inspector.
	/// </summary>
	[CreateAssetMenu(fileName = "TutorialSequence_Level3", menuName = "SuperSpellSaga/Tutorial/Level 3", order = 1)]
	public class TutorialSequenceLevel3 : ATutorialSequenceDefinition
	{
		[SerializeField]
		TutorialUIPanelScript uiPanel;

		[SerializeField]
		DialogueTutorialStep openingDialogue;

		[SerializeField]
		ShowTutorialProgressTutorialStep showTutorialProgressTutorialStep;

		[SerializeField]
		TutorialUiContextPanelScript spellHintPanel;

		[SerializeField]
		TutorialUiContextPanelScript castShieldContext;

		[SerializeField]
		RectTransform elementsImage;


		public override IEnumerable<ITutorialStep> GetTutorialSteps(ITutorialController controllers)
		{
			object pauseAnchor = new object();
			// Because the method is an iterator, both players are looked up when enumeration first
			// starts, not when GetTutorialSteps is called; the lambdas and WaitForMatchEnd keep
			// these references.
			var localPlayer = GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer();
			var opponent = GlobalContext.GetService<PlayerService>().GetOpponentOfLocalPlayer();

			yield return new SetAutoWaveSpawningTutorialStep(false);
			yield return new SetBotPauseTutorialStep(true);
			yield return new SetPlayerInputAllowedTutorialStep(false);

			// Each time enumeration reaches this point, the condition is set on the shared
			// serialized dialogue object, just before that same object is yielded as a step.
			openingDialogue.SetStartDialogueCondition(() => GlobalContext.GetModel<IMatchStateModel>().IsMatchRunning);
			yield return openingDialogue;
			yield return showTutorialProgressTutorialStep.Configure("tutorial_lvl3_title", 2);
			yield return new SpawnNextWaveTutorialStep ();
			yield return new DelayTutorialStep (1.5f);
			yield return CustomTutorialStep.Create (() => {
				GlobalContext.GetSignal<SetLevelUpAnimationEnabledSignal>().Dispatch(false);
			});
			yield return CustomTutorialStep.Create (() => {
				GlobalContext.GetSignal<ShowGridPathSignal>().Dispatch(new GridPathAnimationVO(new []{new GridCoordinateVO(1,1),new GridCoordinateVO(1,0)},1,10));
			});

			// Ends on IsCastingSpell, which checks only the local player's current casting spell,
			// unlike the second hint, which also accepts a queued spell.
			yield return new GuidedUiTutorialStep (uiPanel, "tutorial_lvl3_hint1_title", "tutorial_lvl3_hint1_text", spellHintPanel, elementsImage, IsCastingSpell, null, null);

			// Input goes off again for the delay, wave spawn and grid path below, and comes back
			// on only right before the second hint.
			yield return new SetPlayerInputAllowedTutorialStep(false);
			yield return new DelayTutorialStep (2.5f);
			yield return new SpawnNextWaveTutorialStep ();
			yield return new DelayTutorialStep (1.5f);
			yield return CustomTutorialStep.Create (() => {
				GlobalContext.GetSignal<ShowGridPathSignal>().Dispatch(new GridPathAnimationVO(new []{new GridCoordinateVO(0,2),new GridCoordinateVO(0,1),new GridCoordinateVO(0,0)},1,1));
			});
			yield return new SetPlayerInputAllowedTutorialStep(true);
			// Completes once the local player has a spell being cast or queued next, using the
			// player captured at the start.
			yield return new GuidedUiTutorialStep (uiPanel, "tutorial_lvl3_hint2_title", "tutorial_lvl3_hint2_text", castShieldContext, null, () => {
				return GlobalContext.GetModel<IMatchCastModel>().GetCastingSpell (localPlayer) != null || GlobalContext.GetModel<IMatchCastModel>().GetNextQueuedSpell (localPlayer) != null;
			}, null);

			// Runs while the bot is still paused, before automatic waves and the bot are both
			// resumed.
			yield return new BotInputTutorialStep (0.01f, new GridCoordinateVO(1,0), new GridCoordinateVO(0,0));
			yield return new SetAutoWaveSpawningTutorialStep(true);
			yield return new SetBotPauseTutorialStep(false);

			yield return new GroupedTutorialStep (WaitForMatchEnd (localPlayer, opponent));
		}

		/// <summary>
		/// Yields null on each iteration until either player's IsKilled is true; if one is already
		/// killed at the start, it ends without yielding.
		/// </summary>
		IEnumerator WaitForMatchEnd(SuperSpellPlayer localPlayer, SuperSpellPlayer opponent){
			while (!opponent.IsKilled && !localPlayer.IsKilled) {
				yield return null;
			}
		}

		bool IsCastingSpell(){
			var player = GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer ();
			return GlobalContext.GetModel<IMatchCastModel> ().GetCastingSpell (player) != null;
		}
	}
}
