/*
 * Builds a scripted match tutorial as an iterator of steps. Automatic waves stop, the bot pauses
 * and input is blocked. After the match starts and a wave spawns, a UI step's substep enables
 * input and shows a grid path. Once the player casts and the opponent is damaged, a second wave
 * and a longer path follow, and then spawning and bot play are restored.
 * TutorialController.RegisterSteps enumerates the whole sequence at registration, so the code
 * between yields, including the player lookups, runs then rather than when steps execute.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.VOs;
using GameUtilities.Communication.Registries.impl;
using System.Collections.Generic;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Definitions.Levels
{
    [CreateAssetMenu(fileName = "Tutorial_Short", menuName = "SuperSpellSaga/Tutorial/Short Sequence", order = 1)]
    public class ShortTutorialSequence : ATutorialSequenceDefinition
    {
        [SerializeField] private UITutorialStep tutorialUIStep;

        [SerializeField] private UITutorialStepSubstep subStep2;

        [SerializeField] private UITutorialStepSubstep subStep3;

        public override IEnumerable<api.ITutorialStep> GetTutorialSteps(ITutorialController controller)
        {
            // Looked up during enumeration; both pre-close steps capture this same player.
            var localPlayer = GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer();

            yield return new SetAutoWaveSpawningTutorialStep(false);
            yield return new SetBotPauseTutorialStep(true);
            yield return new SetPlayerInputAllowedTutorialStep(false);
            yield return new WaitForMatchStartTutorialStep();
            yield return new SpawnNextWaveTutorialStep();
            yield return new DelayTutorialStep(2f);

            // Instantiate copies the UI step asset, so the pre-close step and substeps set here do
            // not change the serialized asset or the second UI step.
            var uiStep = Object.Instantiate(tutorialUIStep);
            uiStep.SetPreCloseStep(new WaitForSpellChainStartTutorialStep(localPlayer));
            // Assigned on the serialized substep asset itself, replacing any action set before it.
            subStep2.OnStartAction = () =>
            {
                GlobalContext.GetSignal<SetInputAllowedSignal>().Dispatch(true);
                // Six cells run from (1,2) down to (1,0), along to (3,0), then to (3,1).
                GlobalContext.GetSignal<ShowGridPathSignal>()
                    .Dispatch(new GridPathAnimationVO(new GridCoordinateVO[]
                    {
                        new GridCoordinateVO(1, 2),
                        new GridCoordinateVO(1, 1),
                        new GridCoordinateVO(1, 0),
                        new GridCoordinateVO(2, 0),
                        new GridCoordinateVO(3, 0),
                        new GridCoordinateVO(3, 1)
                    }));
            };
            uiStep.SetSubSteps(new[] {subStep2});
            
            yield return uiStep;

            // Input is blocked again after the first cast, so the player waits while the opponent
            // is hit and the next wave spawns.
            yield return new WaitForSpellCastTutorialStep();
            yield return new SetPlayerInputAllowedTutorialStep(false);
            // Looked up during enumeration, before any step has run.
            var opponent = GlobalContext.GetService<PlayerService>().GetOpponentOfLocalPlayer();
            yield return new WaitForPlayerDamagedTutorialStep(opponent);
            yield return new SpawnNextWaveTutorialStep();
            yield return new DelayTutorialStep(2f);
            // Input is reopened before the second UI step; its substep also dispatches
            // SetInputAllowedSignal.
            yield return new SetPlayerInputAllowedTutorialStep(true);

            subStep3.OnStartAction = () =>
            {
                GlobalContext.GetSignal<SetInputAllowedSignal>().Dispatch(true);
                // Nine cells from (0,2) down to (0,0), along to (3,0), up to (3,1), then back
                // through (2,1) to (2,2).
                GlobalContext.GetSignal<ShowGridPathSignal>()
                    .Dispatch(new GridPathAnimationVO(new GridCoordinateVO[]
                    {
                        new GridCoordinateVO(0, 2),
                        new GridCoordinateVO(0, 1),
                        new GridCoordinateVO(0, 0),
                        new GridCoordinateVO(1, 0),
                        new GridCoordinateVO(2, 0),
                        new GridCoordinateVO(3, 0),
                        new GridCoordinateVO(3, 1),
                        new GridCoordinateVO(2, 1),
                        new GridCoordinateVO(2, 2),
                    }, 2f));
            };

            var uiStep2 = Object.Instantiate(tutorialUIStep);
            uiStep2.SetPreCloseStep(new WaitForSpellChainStartTutorialStep(localPlayer));
            uiStep2.SetSubSteps(new[] {subStep3});
            yield return uiStep2;

            yield return new WaitForSpellCastTutorialStep();
            // The arrow is hidden and normal spawning and bot play resume, undoing the first two
            // steps.
            yield return new HideGridArrowTutorialStep();
            yield return new SetAutoWaveSpawningTutorialStep(true);
            yield return new SetBotPauseTutorialStep(false);
        }
    }
}
