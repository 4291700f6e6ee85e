/*
 * Defines a reminder sequence that runs until the active hero is above level 1 and shows at most
 * one reminder dialogue with its guided hint. After a short delay and a wait for the main dialog,
 * RunReminderTutorial is wrapped in a GroupedTutorialStep. Each pass of its loop waits for the
 * main dialog, reads the profile, and on the first pass with a profile and no hero above level 1
 * picks one reminder by priority: quest rewards ready, then quests not started, then spell
 * upgrades. The reward check compares against a count stored in ObscuredPrefs, so it also writes
 * state that persists beyond this sequence.
 */
using System.Collections;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.General;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.MainMenu;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using DelayTutorialStep = Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps.DelayTutorialStep;
using GroupedTutorialStep = Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match.GroupedTutorialStep;
using NotifyFinishedTutorialStep = Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match.NotifyFinishedTutorialStep;
using UnityEngine;
using IGameState = Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models.IGameState;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Definitions.Menu {
    /// <summary>
    /// The 03b asset; the reminder dialogues, image and fullscreen context come from its serialized
    /// fields.
    /// </summary>
    [CreateAssetMenu(fileName = "Tutorial_", menuName = "SuperSpellSaga/Tutorial/Menu/03b Reminder", order = 1)]
    public class MainMenuTutorialReminder : AMainMenuTutorialSequenceDefinition {
        [SerializeField] private TutorialUIPanelScript uiPanel;

        [SerializeField] private DialogueTutorialStep questReminderDialog;
        [SerializeField] private DialogueTutorialStep upgradeReminderDialog;
        [SerializeField] private DialogueTutorialStep pickupQuestRewardReminder;

        /// <summary>
        /// Passed only to the quest-reward hint, as the fifth argument of GuidedUiTutorialStep.
        /// </summary>
        [SerializeField] private RectTransform questCompleteImage;
        [SerializeField] private TutorialUiContextPanelScript fullscreenContext;

        #region AMainMenuTutorialSequenceDefinition

        /// <summary>
        /// The controller is handed to RunReminderTutorial so it can execute nested steps itself.
        /// </summary>
        public override IEnumerable<ITutorialStep> GetTutorialSteps(ITutorialController controller) {
            yield return new DelayTutorialStep(0.1f);
            yield return new WaitForMenuInteractibleTutorialStep<MainDialog>();

            yield return new GroupedTutorialStep(RunReminderTutorial(controller));
            yield return new NotifyFinishedTutorialStep();
        }

        /// <summary>
        /// Always ready; the level check inside RunReminderTutorial decides when the sequence ends.
        /// </summary>
        public override bool IsReadyToStart() {
            return true;
        }

        #endregion
        /// <summary>
        /// Nested steps run by yielding the result of their Execute(controller) calls, so they run
        /// inside this coroutine rather than as separate entries of GetTutorialSteps.
        /// </summary>
        private IEnumerator RunReminderTutorial(ITutorialController controller) {
            bool isTutorialFinished = false;
            bool wasReminderChecked = false;
            while (isTutorialFinished == false) {
                // Repeated on every pass, so the reminders never start while the main dialog is
                // not interactible.
                yield return new WaitForMenuInteractibleTutorialStep<MainDialog>().Execute(controller);
                var profile = GlobalContext.GetModel<IGameState>().Profile;
                if (profile != null) {
                    // The loop keeps going while there is no active character or the hero is still
                    // level 1; with a null profile nothing changes and the loop continues.
                    isTutorialFinished = profile.ActiveCharacter != null && profile.ActiveCharacter.Level > 1;
                    // trigger reminder only once
                    if (!isTutorialFinished && !wasReminderChecked) {
                        // Set before the three checks, so if none of them applies on this pass, no
                        // reminder is shown later in the same run.
                        wasReminderChecked = true;
                        // The checks run in priority order and only the first one that holds shows
                        // a reminder.
                        if (CanPlayerPickupQuestRewards(profile)) {
                            yield return this.pickupQuestRewardReminder.Execute(controller);
                            yield return new GuidedUiTutorialStep(uiPanel, "tutorial_reminder_hint1_title", "tutorial_reminder_hint1_text", fullscreenContext, this.questCompleteImage).Execute(controller);
                        }
                        else if (HasPlayerForgottenQuests(profile)) {
                            yield return this.questReminderDialog.Execute(controller);
                            yield return new GuidedUiTutorialStep(uiPanel, "tutorial_reminder_hint2_title", "tutorial_reminder_hint2_text", fullscreenContext).Execute(controller);
                        } else if (HasPlayerForgottenUpgrades(profile)) {
                            yield return this.upgradeReminderDialog.Execute(controller);
                            yield return new GuidedUiTutorialStep(uiPanel, "tutorial_reminder_hint3_title", "tutorial_reminder_hint3_text", fullscreenContext).Execute(controller);
                        }
                    }
                }
                // Yields null between passes so the loop does not spin within a single resumption.
                yield return null;
            }
        }

        /// <summary>
        /// returns true as soon as there are more completed quests than at the last check
        /// </summary>
        private bool CanPlayerPickupQuestRewards(PlayerProfileVO profile) {
            // Counts map slots whose active reward is a quest with TimeLeft equal to 0.
            int completeQuestCounter = 0;
            foreach (MapSlot mapSlot in profile.MapSlots) {
                if (mapSlot.ActiveMapReward != null && mapSlot.ActiveMapReward.RewardDefinition.ConditionType == EConditionType.QUEST && mapSlot.ActiveMapReward.TimeLeft == 0) {
                    ++completeQuestCounter;
                }
            }

            // The stored count defaults to 0. For example, stored 1 and now 2 complete stores 2
            // and returns true; a later call with 2 returns false. This method never lowers the
            // stored value.
            if (completeQuestCounter > ObscuredPrefs.GetInt("tutorial_can_pickup_rewards", 0)) {
                ObscuredPrefs.SetInt("tutorial_can_pickup_rewards", completeQuestCounter);
                return true;
            }
            return false;
        }

        /// <summary>
        /// False with no active character.
        /// </summary>
        private bool HasPlayerForgottenUpgrades(PlayerProfileVO profile) {
            if (profile.ActiveCharacter != null) {
                int upgradesAvailable = 0;
                foreach (var spell in profile.ActiveCharacter.SpellTree.SpellList) {
                    if (spell.HasEnoughSpellPointsForUpgrade()) {
                        ++upgradesAvailable;
                    }
                }

                // Needs at least two upgradable spells; a single one returns false.
                return upgradesAvailable > 1;
            }

            return false;
        }

        /// <summary>
        /// TimeLeft -1 counts as an available quest. Any quest slot with TimeLeft 0 or more returns
        /// false at once; other negative values are skipped.
        /// </summary>
        private bool HasPlayerForgottenQuests(PlayerProfileVO profile) {
            int availableQuests = 0;

            foreach (MapSlot mapSlot in profile.MapSlots) {
                if (mapSlot.ActiveMapReward != null && mapSlot.ActiveMapReward.RewardDefinition.ConditionType == EConditionType.QUEST) {
                    if (mapSlot.ActiveMapReward.TimeLeft == -1) {
                        ++availableQuests;
                    } else if (mapSlot.ActiveMapReward.TimeLeft >= 0) {
                        return false;
                    }
                }
            }

            // For example, two slots at -1 and none running gives true, while one slot at -1 gives
            // false.
            return availableQuests > 1;
        }
    }
}
