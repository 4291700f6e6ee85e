/*
 * Builds the level 5 tutorial as a short lazy step sequence. It stops player input, automatic
 * waves and the match itself before the opening dialogue and progress banner, and then spawns one
 * wave. After that it restores all three in reverse order, and it adds no wait for the end of the
 * match.
 */
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.General;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Definitions.Levels
{
	[CreateAssetMenu(fileName = "TutorialSequence_Level5", menuName = "SuperSpellSaga/Tutorial/Level 5", order = 1)]
	public class TutorialSequenceLevel5 : ATutorialSequenceDefinition
	{
		[SerializeField]
		TutorialUIPanelScript uiPanel;

		[SerializeField]
		DialogueTutorialStep openingDialogue;

		[SerializeField]
		ShowTutorialProgressTutorialStep showTutorialProgressTutorialStep;

		[SerializeField]
		TutorialUiContextPanelScript advancedSpellPanel;

		[SerializeField]
		TutorialUiContextPanelScript eliteSpellPanel;

		[SerializeField]
		TutorialUiContextPanelScript ultimateSpellPanel;

		public override IEnumerable<ITutorialStep> GetTutorialSteps(ITutorialController controller)
		{
			// The same object instance goes to both the pause step and the unpause step, which
			// pairs the two.
			object pauseAnchor = new object();

			var localPlayer = GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer();
			var opponent = GlobalContext.GetService<PlayerService>().GetOpponentOfLocalPlayer();

			yield return new SetPlayerInputAllowedTutorialStep(false);
			yield return new SetAutoWaveSpawningTutorialStep(false);
			// The match is paused before the dialogue, whose start condition still reads
			// IsMatchRunning.
			yield return new PauseMatchTutorialStep (pauseAnchor);
			openingDialogue.SetStartDialogueCondition(() => {
				return GlobalContext.GetModel<IMatchStateModel>().IsMatchRunning;
			});
			yield return openingDialogue;
			yield return showTutorialProgressTutorialStep.Configure("tutorial_lvl5_title", 4);
			// The wave spawns while the match is still paused, before automatic spawning and input
			// come back.
			yield return new SpawnNextWaveTutorialStep ();

			yield return new SetAutoWaveSpawningTutorialStep(true);
			yield return new SetPlayerInputAllowedTutorialStep(true);
			yield return new UnPauseMatchTutorialStep (pauseAnchor);
		}
	}
}
