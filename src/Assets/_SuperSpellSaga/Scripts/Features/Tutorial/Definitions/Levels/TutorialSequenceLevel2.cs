/*
 * Scripts the second tutorial match as ordered steps, teaching through GuidedUiTutorialStep panels
 * that take a title key, a text key and an optional context panel. After the opening dialogue and
 * progress display, it shows an opponent hint and then a spell hint whose onOpen callback draws a
 * timed path. It then waits in WaitForCast until IMatchCastModel reports a casting spell for the
 * local player. RunNextWave supplies a fixed run of wave-and-hint steps that are yielded one by
 * one into the main sequence. RunFinalAttackLogic repeats cast rounds inside a GroupedTutorialStep
 * until the opponent is killed. IsCastingSpell is shared by WaitForCast and the last hint's
 * userActionValid check.
 */
using System;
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
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Definitions.Levels
{
    /// <summary>
    /// Made as an asset from the Create menu; the panels, dialogue and progress step below are
    /// assigned on that asset.
    /// </summary>
    [CreateAssetMenu(
        fileName = "TutorialSequence_Level2",
        menuName = "SuperSpellSaga/Tutorial/Level 2",
        order = 1)]
    public class TutorialSequenceLevel2 : ATutorialSequenceDefinition
    {
        /// <summary>
        /// Panel passed to every GuidedUiTutorialStep in this sequence.
        /// </summary>
        [SerializeField] private TutorialUIPanelScript uiPanel;
        [SerializeField] private DialogueTutorialStep  openingDialogue;
        /// <summary>
        /// Context panel for the first hint.
        /// </summary>
        [SerializeField] private TutorialUiContextPanelScript opponentHintUIPrefab;
        /// <summary>
        /// Context panel for the second hint; the third and fifth hints pass null instead.
        /// </summary>
        [SerializeField] private TutorialUiContextPanelScript spellHintUiPanel;

        /// <summary>
        /// A serialized instance that is reused across runs; Configure is called on it with a key
        /// and a number each time the sequence is enumerated, and the return value is what gets
        /// yielded.
        /// </summary>
        [SerializeField] private ShowTutorialProgressTutorialStep showTutorialProgressTutorialStep;
        
        public override IEnumerable<ITutorialStep> GetTutorialSteps(ITutorialController controller)
        {
            object                pauseAnchor   = new object();
            // As in any iterator, these lookups happen on the first MoveNext; localPlayer and
            // opponent are then fixed for the run.
            SuperSpellPlayer localPlayer = GlobalContext.GetModel<IPlayerModel>()
                                                        .GetLocalPlayer();
            SuperSpellPlayer opponent    = GlobalContext.GetService<PlayerService>()
                                                        .GetOpponentOfLocalPlayer();

            // Same starting state as level 1: automatic waves off, bot paused, input blocked.
            yield return new SetAutoWaveSpawningTutorialStep(false);
            yield return new SetBotPauseTutorialStep(true);
            yield return new SetPlayerInputAllowedTutorialStep(false);

            // Start with dialogue
            openingDialogue
                .SetStartDialogueCondition(() => GlobalContext.GetModel<IMatchStateModel>()
                                                              .IsMatchRunning);
            // IsMatchRunning is read each time the condition is checked, because it is passed as a
            // lambda.
            yield return openingDialogue;

            // Opponent hint
            yield return showTutorialProgressTutorialStep.Configure("tutorial_lvl2_title", 1);
            // A short pause after the progress display; the level-up animation is then disabled in
            // a step of its own before the first hint.
            yield return new DelayTutorialStep(0.50f);
            yield return CustomTutorialStep.Create(() =>
            {
                GlobalContext.GetSignal<SetLevelUpAnimationEnabledSignal>()
                             .Dispatch(false);
            });
            // First hint, with opponentHintUIPrefab as its context panel and no onOpen or
            // userActionValid arguments.
            yield return new GuidedUiTutorialStep(uiPanel,
                                                  "tutorial_lvl2_hint1_title",
                                                  "tutorial_lvl2_hint1_text",
                                                  opponentHintUIPrefab);
            yield return new SetPlayerInputAllowedTutorialStep(false);
            yield return new SpawnNextWaveTutorialStep();
            yield return new DelayTutorialStep(1.50f);
            // The onOpen callback dispatches the three-cell path when this panel opens, with
            // closeAfterSeconds set to 5.
            yield return new GuidedUiTutorialStep(uiPanel,
                                                  "tutorial_lvl2_hint2_title",
                                                  "tutorial_lvl2_hint2_text",
                                                  spellHintUiPanel,
                                                  onOpen: () =>
                                                  {
                                                      GlobalContext.GetSignal<ShowGridPathSignal>()
                                                                   .Dispatch(new GridPathAnimationVO(new[]
                                                                   {
                                                                       new GridCoordinateVO(1, 1),
                                                                       new GridCoordinateVO(2, 1),
                                                                       new GridCoordinateVO(2, 0)
                                                                   }, closeAfterSeconds: 5f));
                                                  });
            // Uses the local WaitForCast coroutine instead of WaitForSpellCastTutorialStep, so it
            // finishes as soon as IMatchCastModel reports a casting spell for the local player.
            yield return new GroupedTutorialStep(WaitForCast());
            yield return new SetPlayerInputAllowedTutorialStep(false);
            // After input is locked, waits for damage on the opponent, then spawns the next wave.
            yield return new WaitForPlayerDamagedTutorialStep(opponent);
            yield return new SpawnNextWaveTutorialStep();
            yield return new DelayTutorialStep(1.50f);
            // The five-cell path with a 2 s close is dispatched just before the third hint, which
            // has no context panel.
            yield return CustomTutorialStep.Create(() =>
            {
                GlobalContext.GetSignal<ShowGridPathSignal>()
                             .Dispatch(new GridPathAnimationVO(new[]
                              {
                                  new GridCoordinateVO(0, 0),
                                  new GridCoordinateVO(0, 1),
                                  new GridCoordinateVO(1, 1),
                                  new GridCoordinateVO(2, 1),
                                  new GridCoordinateVO(2, 0),
                              },
                              closeAfterSeconds: 2f));
            });

            yield return new GuidedUiTutorialStep(uiPanel,
                                                  "tutorial_lvl2_hint3_title",
                                                  "tutorial_lvl2_hint3_text", null);

            // Unlike GroupedTutorialStep, this foreach yields RunNextWave's steps one by one into
            // this sequence, so the controller sees each as a separate step. The callback shows a
            // three-cell path with a 0.5 s close. It runs only when its CustomTutorialStep
            // executes, after that wave has spawned.
            foreach (ITutorialStep tutorialStep in RunNextWave(localPlayer,
                                                               opponent,
                                                               () =>
                                                               {
                                                                   GlobalContext.GetSignal<ShowGridPathSignal>()
                                                                                .Dispatch(new
                                                                                              GridPathAnimationVO(new[]
                                                                                           {
                                                                                               new
                                                                                                   GridCoordinateVO(3, 2),
                                                                                               new
                                                                                                   GridCoordinateVO(3, 1),
                                                                                               new
                                                                                                   GridCoordinateVO(3, 0)
                                                                                           },
                                                                                           closeAfterSeconds: .5f));
                                                               }))
            {
                yield return tutorialStep;
            }

            yield return new SetPlayerInputAllowedTutorialStep(true);
            yield return new SetPlayerInputAllowedTutorialStep(false);
            // Waits for the opponent to be damaged, then 1 s before the repeating final rounds.
            yield return new WaitForPlayerDamagedTutorialStep(opponent);
            yield return new DelayTutorialStep(1f);

            // Start shooting the bot until it's dead
            yield return new GroupedTutorialStep(RunFinalAttackLogic(controller, localPlayer, opponent));
        }

        /// <summary>
        /// Checks before yielding, so if a spell is already being cast it ends without yielding at
        /// all; otherwise it yields null and checks again on each resume.
        /// </summary>
        private System.Collections.IEnumerator WaitForCast()
        {
            bool isCastingSpell = false;
            while (!isCastingSpell)
            {
                isCastingSpell = IsCastingSpell();
                
                if (!isCastingSpell) yield return null;
            }
        }

        /// <summary>
        /// Same round structure as level 1's loop, but with a two-cell path that closes after 3 s.
        /// Steps are run directly through Execute(null) and their results yielded. IsKilled is
        /// tested only at the start of each round.
        /// </summary>
        private System.Collections.IEnumerator RunFinalAttackLogic(ITutorialController controller, SuperSpellPlayer localPlayer,
                                                                   SuperSpellPlayer opponent)
        {
            while (!opponent.IsKilled)
            {
                yield return new SpawnNextWaveTutorialStep()
                    .Execute(null);
                yield return new DelayTutorialStep(1.50f)
                    .Execute(null);

                GlobalContext.GetSignal<ShowGridPathSignal>()
                             .Dispatch(new GridPathAnimationVO(new[]
                              {
                                  new GridCoordinateVO(0, 0),
                                  new GridCoordinateVO(0, 1)
                              }, closeAfterSeconds: 3f));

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

        /// <summary>
        /// Yields a fixed run of eight steps: wait for a cast, lock input, wait for opponent
        /// damage, 0.5 s, spawn, 1.5 s, the callback, then hint five. OnSpawnWave defaults to null
        /// and is invoked with ?., so passing none turns that step into a no-op.
        /// </summary>
        private IEnumerable<ITutorialStep>
            RunNextWave(SuperSpellPlayer localPlayer, SuperSpellPlayer opponent, Action OnSpawnWave = null)
        {
            yield return new WaitForSpellCastTutorialStep(true);
            yield return new SetPlayerInputAllowedTutorialStep(false);
            yield return new WaitForPlayerDamagedTutorialStep(opponent);
            yield return new DelayTutorialStep(.50f);
            yield return new SpawnNextWaveTutorialStep();
            yield return new DelayTutorialStep(1.50f);
            yield return CustomTutorialStep.Create(() => OnSpawnWave?.Invoke());
            // IsCastingSpell is passed as a method group for userActionValid; it is the same check
            // that WaitForCast polls.
            yield return new GuidedUiTutorialStep(uiPanel,
                                                  "tutorial_lvl2_hint5_title",
                                                  "tutorial_lvl2_hint5_text",
                                                  null, userActionValid: IsCastingSpell);
        }

        /// <summary>
        /// Fetches the local player on every call rather than caching it, and counts any non-null
        /// result from GetCastingSpell as a spell in progress.
        /// </summary>
        private bool IsCastingSpell()
        {
            SuperSpellPlayer localPlayer = GlobalContext.GetModel<IPlayerModel>()
                                                        .GetLocalPlayer();

            return GlobalContext.GetModel<IMatchCastModel>()
                                .GetCastingSpell(localPlayer) != null;
        }
    }
}
