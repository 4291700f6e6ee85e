/*
 * Scripts the first tutorial match as an ordered run of steps that a tutorial controller pulls
 * from GetTutorialSteps. The sequence first holds back automatic waves, the bot and player input.
 * It then alternates between spawning a wave, showing a grid path, opening input and waiting for
 * the cast or damage that follows. Two scripted bot attacks are placed in between. The closing
 * phase repeats until the opponent is killed, so it lives in RunFinalAttackLogic and is wrapped in
 * one GroupedTutorialStep. Both dialogue steps come from serialized fields set on the asset.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.General;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Definitions.Levels
{
    /// <summary>
    /// CreateAssetMenu lets an instance of this sequence be made as an asset from the editor's
    /// Create menu; the two dialogue fields below are filled in on that asset.
    /// </summary>
    [CreateAssetMenu(
    fileName = "TutorialSequence_Level1",
    menuName = "SuperSpellSaga/Tutorial/Level 1",
    order = 1)]
    public class TutorialSequenceLevel1 : ATutorialSequenceDefinition
    {
        /// <summary>
        /// The same serialized instance is yielded each time the sequence is enumerated, and its
        /// start condition is set again on every run.
        /// </summary>
        [SerializeField] private DialogueTutorialStep openingDialogue;
        /// <summary>
        /// Yielded as it is after the local player has been damaged; this sequence sets no start
        /// condition on it.
        /// </summary>
        [SerializeField] private DialogueTutorialStep finalDialogue;


        /// <summary>
        /// The controller reads the whole sequence when it registers the steps, so whatever must
        /// happen in its turn is a step of its own.
        /// </summary>
        public override IEnumerable<ITutorialStep> GetTutorialSteps(ITutorialController controller)
        {
            object                pauseAnchor   = new object();
            // Because this is an iterator, these lookups run on the first MoveNext, not when
            // GetTutorialSteps is called; both players are then fixed for the whole run and are
            // also handed to RunFinalAttackLogic.
            SuperSpellPlayer localPlayer = GlobalContext.GetModel<IPlayerModel>()
                .GetLocalPlayer();
            SuperSpellPlayer opponent    = GlobalContext.GetService<PlayerService>()
                .GetOpponentOfLocalPlayer();
            // Starting state: automatic wave spawning off, bot paused and input blocked, so the
            // waves here are spawned by the SpawnNextWaveTutorialStep entries.
            yield return new SetAutoWaveSpawningTutorialStep(false);
            yield return new SetBotPauseTutorialStep(true);
            yield return new SetPlayerInputAllowedTutorialStep(false);

            // Start with a dialogue
            openingDialogue
                .SetStartDialogueCondition(() => GlobalContext.GetModel<IMatchStateModel>()
                    .IsMatchRunning);
            // The condition was passed as a lambda, so IsMatchRunning is read whenever the
            // dialogue step checks it rather than once while the sequence is built.
            yield return openingDialogue;

            yield return new SpawnNextWaveTutorialStep();
            yield return new DelayTutorialStep(2.00f);

            // Dispatched inside its own step, so it happens after the 2 s delay and not at
            // enumeration time.
            yield return CustomTutorialStep.Create(() =>
            {
                GlobalContext.GetSignal<SetLevelUpAnimationEnabledSignal>()
                    .Dispatch(false);
            });

            // Input is reopened by dispatching the signal directly, in the same step that shows
            // the five-cell path, so both take effect together.
            yield return CustomTutorialStep.Create(() =>
            {
                GlobalContext.GetSignal<SetInputAllowedSignal>()
                    .Dispatch(true);

                GlobalContext.GetSignal<ShowGridPathSignal>()
                    .Dispatch(new GridPathAnimationVO(new[]
                    {
                        new GridCoordinateVO(1, 1),
                        new GridCoordinateVO(1, 0),
                        new GridCoordinateVO(2, 0),
                        new GridCoordinateVO(3, 0),
                        new GridCoordinateVO(3, 1)
                    }));
            });

            yield return new WaitForSpellCastTutorialStep(true);
            // Input is locked once the path is cast, so the next wave waits for its own path.
            yield return new SetPlayerInputAllowedTutorialStep(false);

            // After the cast, waits for damage on the opponent, then pauses 1 s before spawning
            // the next wave and 1.5 s more before the next path.
            yield return new WaitForPlayerDamagedTutorialStep(opponent);
            yield return new DelayTutorialStep(1.00f);
            yield return new SpawnNextWaveTutorialStep();
            yield return new DelayTutorialStep(1.50f);

            // Same pattern as the first hint with a two-cell path; input was locked after the
            // previous cast, so it is opened again here.
            yield return CustomTutorialStep.Create(() =>
            {
                GlobalContext.GetSignal<SetInputAllowedSignal>()
                    .Dispatch(true);

                GlobalContext.GetSignal<ShowGridPathSignal>()
                    .Dispatch(new GridPathAnimationVO(new[]
                    {
                        new GridCoordinateVO(1, 0),
                        new GridCoordinateVO(1, 1)
                    }));
            });
            yield return new WaitForSpellCastTutorialStep(true);

            // The bot stays paused from the start, and its move comes from this step with a fixed
            // six-cell path; the sequence then waits on WaitForBlockTutorialStep before spawning
            // another wave.
            yield return new BotInputTutorialStep(
                0.05f,
                new[]
                {
                    new GridCoordinateVO(1, 1),
                    new GridCoordinateVO(1, 0),
                    new GridCoordinateVO(2, 0),
                    new GridCoordinateVO(2, 1),
                    new GridCoordinateVO(3, 1),
                    new GridCoordinateVO(3, 0)
                });
            yield return new WaitForBlockTutorialStep(true);
            yield return new SpawnNextWaveTutorialStep();
            yield return new DelayTutorialStep(1.00f);

            yield return CustomTutorialStep.Create(() =>
            {
                GlobalContext.GetSignal<SetInputAllowedSignal>()
                    .Dispatch(true);

                GlobalContext.GetSignal<ShowGridPathSignal>()
                    .Dispatch(new GridPathAnimationVO(new[]
                    {
                        new GridCoordinateVO(0, 0),
                        new GridCoordinateVO(1, 0),
                        new GridCoordinateVO(2, 0),
                        new GridCoordinateVO(2, 1)
                    }));
            });
            yield return new WaitForSpellCastTutorialStep(true);

            // Input is locked before the bot's twelve-cell path, and the sequence moves on only
            // after the local player has been damaged.
            yield return new SetPlayerInputAllowedTutorialStep(false);
            yield return new BotInputTutorialStep(
                0.025f,
                new[]
                {
                    new GridCoordinateVO(3, 0),
                    new GridCoordinateVO(3, 1),
                    new GridCoordinateVO(3, 2),
                    new GridCoordinateVO(3, 3),
                    new GridCoordinateVO(2, 3),
                    new GridCoordinateVO(2, 2),
                    new GridCoordinateVO(2, 1),
                    new GridCoordinateVO(2, 0),
                    new GridCoordinateVO(1, 0),
                    new GridCoordinateVO(1, 1),
                    new GridCoordinateVO(0, 1),
                    new GridCoordinateVO(0, 0)
                });

            yield return new WaitForPlayerDamagedTutorialStep(localPlayer);
            yield return new DelayTutorialStep(1.50f);

            // Shown after the 1.5 s pause that follows the local player's damage; the next wave
            // spawns once it is done.
            yield return finalDialogue;
            yield return new SpawnNextWaveTutorialStep();
            yield return new DelayTutorialStep(1.50f);

            // Start shooting the bot until it's dead
            yield return CustomTutorialStep.Create(() =>
            {
                GlobalContext.GetSignal<SetInputAllowedSignal>()
                    .Dispatch(true);

                GlobalContext.GetSignal<ShowGridPathSignal>()
                    .Dispatch(new GridPathAnimationVO(new[]
                    {
                        new GridCoordinateVO(0, 0),
                        new GridCoordinateVO(0, 1)
                    }));
            });
            yield return new WaitForSpellCastTutorialStep(true);

            // A single GroupedTutorialStep holds the loop because the number of rounds depends on
            // opponent.IsKilled at run time and cannot be listed up front.
            yield return new GroupedTutorialStep(RunFinalAttackLogic(localPlayer, opponent));
        }

        /// <summary>
        /// Each round builds fresh step objects, calls Execute(null) on them and yields what they
        /// return, so these steps run inside this iterator instead of being registered with the
        /// controller. IsKilled is checked only at the top of a round: if the opponent is already
        /// dead, the body never runs, and a round that has started always finishes.
        /// </summary>
        private System.Collections.IEnumerator RunFinalAttackLogic(SuperSpellPlayer localPlayer,
                                                                   SuperSpellPlayer opponent)
        {
            while (!opponent.IsKilled)
            {
                yield return new SpawnNextWaveTutorialStep()
                    .Execute(null);
                yield return new DelayTutorialStep(1.50f)
                    .Execute(null);

                // The four-cell path is dispatched before input is allowed, so the hint is already
                // showing when the player can act.
                GlobalContext.GetSignal<ShowGridPathSignal>()
                    .Dispatch(new GridPathAnimationVO(new[]
                    {
                        new GridCoordinateVO(0, 0),
                        new GridCoordinateVO(1, 0),
                        new GridCoordinateVO(2, 0),
                        new GridCoordinateVO(3, 0)
                    }));

                yield return new SetPlayerInputAllowedTutorialStep(true)
                    .Execute(null);
                yield return new WaitForSpellCastTutorialStep(true)
                    .Execute(null);
                yield return new SetPlayerInputAllowedTutorialStep(false)
                    .Execute(null);

                yield return new WaitForPlayerDamagedTutorialStep(opponent)
                    .Execute(null);
                yield return new DelayTutorialStep(1.00f)
                    .Execute(null);
            }
        }
    }
}
