/*
 * Builds the level 4 tutorial as a lazy step sequence for the tutorial controller. After freezing
 * waves, the bot and input and playing the opening dialogue and progress banner, it shows two
 * hints with the same panel and image and turns automatic waves back on. Three level-up guidance
 * blocks follow. Each one waits until the local player's level rises, pauses waves and the bot,
 * shows a hint with its own image, then resumes play.
 */
using System.Collections;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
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
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.VOs;
using UnityEngine;
using UnityEngine.Events;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Definitions.Levels
{
	/// <summary>
	/// Adds this asset to Unity's Create menu; the panels and images are set in the inspector.
	/// </summary>
	[CreateAssetMenu(fileName = "TutorialSequence_Level4", menuName = "SuperSpellSaga/Tutorial/Level 4", order = 1)]
	public class TutorialSequenceLevel4 : ATutorialSequenceDefinition
	{
		[SerializeField]
		TutorialUIPanelScript uiPanel;

		[SerializeField]
		DialogueTutorialStep openingDialogue;

		[SerializeField]
		ShowTutorialProgressTutorialStep showTutorialProgressTutorialStep;

		[SerializeField]
		TutorialUiContextPanelScript context;

		[SerializeField]
		TutorialUiContextPanelScript spellCategoryContext;

		[SerializeField]
		RectTransform allCategoriesImage;

		[SerializeField]
		RectTransform advancedImage;

		[SerializeField]
		RectTransform eliteImage;

		[SerializeField]
		RectTransform ultimateImage;

		public override IEnumerable<ITutorialStep> GetTutorialSteps(ITutorialController controller)
		{
			object pauseAnchor = new object();
			// Looked up when enumeration first starts, since GetTutorialSteps is an iterator;
			// every guidance block uses this reference.
			var localPlayer = GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer();
			var opponent = GlobalContext.GetService<PlayerService>().GetOpponentOfLocalPlayer();

			yield return new SetAutoWaveSpawningTutorialStep(false);
			yield return new SetBotPauseTutorialStep(true);
			yield return new SetPlayerInputAllowedTutorialStep(false);

			// Sets the condition on the shared serialized dialogue on each run, just before
			// yielding it.
			openingDialogue.SetStartDialogueCondition(() => {
				return GlobalContext.GetModel<IMatchStateModel>().IsMatchRunning;
			});
			yield return openingDialogue;
			yield return showTutorialProgressTutorialStep.Configure("tutorial_lvl4_title", 3);
			yield return new SpawnNextWaveTutorialStep ();
			yield return new DelayTutorialStep (0.5f);
			// Neither hint passes a completion condition, and both use the same panel and image.
			yield return new GuidedUiTutorialStep (uiPanel, "tutorial_lvl4_hint1_title", "tutorial_lvl4_hint1_text", context, allCategoriesImage, null, null, null);
			yield return new GuidedUiTutorialStep (uiPanel, "tutorial_lvl4_hint2_title", "tutorial_lvl4_hint2_text", context, allCategoriesImage, null, null, null);

			yield return new SpawnNextWaveTutorialStep ();
			// The bot stays paused from the start until the end of the first guidance block, while
			// waves now spawn on their own during the level-up wait.
			yield return new SetAutoWaveSpawningTutorialStep(true);
			// The three blocks run strictly in order. Each waits for a level above the one the
			// player has when its own wait starts, so three separate level-ups are needed.
			foreach (var step in ScheduleLevelupGuidance(localPlayer, "tutorial_lvl4_hint3_title", "tutorial_lvl4_hint3_text", null, advancedImage)) {
				yield return step;
			}
			foreach (var step in ScheduleLevelupGuidance(localPlayer, "tutorial_lvl4_hint4_title", "tutorial_lvl4_hint4_text", null, eliteImage)) {
				yield return step;
			}
			foreach (var step in ScheduleLevelupGuidance(localPlayer, "tutorial_lvl4_hint5_title", "tutorial_lvl4_hint5_text", null, ultimateImage)) {
				yield return step;
			}
		}

		/// <summary>
		/// A nested iterator whose steps are created only as the caller's foreach pulls them; every
		/// call here passes null for the context panel.
		/// </summary>
		IEnumerable<ITutorialStep> ScheduleLevelupGuidance(SuperSpellPlayer localPlayer, string title, string text, TutorialUiContextPanelScript context, RectTransform textImage)
		{
			yield return new GroupedTutorialStep (WaitForLevelUp (localPlayer));
			yield return new SetAutoWaveSpawningTutorialStep(false);
			yield return new SetBotPauseTutorialStep(true);
			yield return new DelayTutorialStep (1.5f);
			// Input comes back on when the hint below, after its input delay, waits for the player.
			yield return new SetPlayerInputAllowedTutorialStep(false);
			yield return new GuidedUiTutorialStep (uiPanel, title, text, context, textImage, null, null, null);
			yield return new DelayTutorialStep (0.25f);
			yield return new SpawnNextWaveTutorialStep ();
			yield return new SetAutoWaveSpawningTutorialStep(true);
			yield return new SetBotPauseTutorialStep(false);
		}

		/// <summary>
		/// Stores the level when the iterator first advances and keeps yielding until the level is
		/// above it. For example, starting at 2 it waits while the level is 2 or lower and ends at
		/// 3.
		/// </summary>
		IEnumerator WaitForLevelUp(SuperSpellPlayer player){
			int currentLevle = (int)player.Level;
			while (currentLevle >= (int)player.Level) {
				yield return null;
			}
		}
	}
}
