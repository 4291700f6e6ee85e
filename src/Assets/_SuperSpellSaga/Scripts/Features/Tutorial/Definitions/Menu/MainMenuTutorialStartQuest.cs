/*
 * Defines the tutorial that takes the player from the map through opening a quest, assigning a
 * hero, starting the quest and collecting its reward. GetTutorialSteps yields these steps in
 * order, and each guided step is given a private predicate that checks the foreground dialog
 * through the global DialogController. The main dialog is locked against dragging and scrolling
 * before the hints, and scrolling is unlocked again before the reward hint.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.General;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.MainMenu;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match;
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Definitions.Menu
{
    [CreateAssetMenu (fileName = "Tutorial_", menuName = "SuperSpellSaga/Tutorial/Menu/02 StartQuest", order = 1)]
    public class MainMenuTutorialStartQuest : AMainMenuTutorialSequenceDefinition
    {
        [SerializeField]
        TutorialUIPanelScript uiPanel;

        [SerializeField]
        DialogueTutorialStep openingDialogue;

        [SerializeField]
        TutorialUiContextPanelScript openQuestContext;

        [SerializeField]
        TutorialUiContextPanelScript assignHeroContext;

        [SerializeField]
        TutorialUiContextPanelScript startQuestContext;

        [SerializeField]
        TutorialUiContextPanelScript collectRewardContext;

        /// <summary>
        /// This is an iterator, so nothing runs until the controller enumerates it. Each lambda
        /// calls GetMainDialog only when its custom step runs, so the dialog is looked up at that
        /// moment.
        /// </summary>
        public override IEnumerable<ITutorialStep> GetTutorialSteps(ITutorialController controller)
        {
            // Dragging is disabled between the two waits for the Map tab, and scrolling only after
            // the second wait. Both locks are in place before the opening dialogue and the hints.
            yield return new WaitForMainDialogTabTutorialStep(EMainDialogTabs.Map, false);

            yield return CustomTutorialStep.Create(() => { GetMainDialog().SetDragable(false); });

            yield return new WaitForMainDialogTabTutorialStep(EMainDialogTabs.Map);

            yield return CustomTutorialStep.Create(() => { GetMainDialog().SetScrollable(false); });

            yield return openingDialogue;

            // Used by the hero and reward hints through SetInputDelay, which returns the step so
            // it can be yielded directly.
            float shortInputDelay = 0.1f;

            yield return new GuidedUiTutorialStep(uiPanel, "tutorial_startquest_hint1_title", "tutorial_startquest_hint1_text", openQuestContext, null, IsQuestPanelOpen);
            yield return new GuidedUiTutorialStep(uiPanel, "tutorial_startquest_hint2_title", "tutorial_startquest_hint2_text", assignHeroContext, null, IsHeroAssignedToQuest).SetInputDelay (shortInputDelay);
            yield return new GuidedUiTutorialStep(uiPanel, null, null, startQuestContext, null, IsQuestStarted);

            // Comes after the quest has started but before the reward hint, so the scroll unlock
            // and the collect step still follow the notification.
            yield return new NotifyFinishedTutorialStep();

            yield return CustomTutorialStep.Create(() => { GetMainDialog().SetScrollable(true); });

            yield return new GuidedUiTutorialStep(uiPanel, "tutorial_startquest_hint3_title", "tutorial_startquest_hint3_text", collectRewardContext, null, IsQuestCollected).SetInputDelay (shortInputDelay);
        }

		private static MainDialog GetMainDialog ()
		{
			return GlobalContext.GetService<DialogController> ().GetDialog<MainDialog> (false);
		}

		//Step 1
		bool IsQuestPanelOpen()
		{
			QuestDetailsDialog dialog = GetQuestDialog ();

			return dialog != null;
		}

		/// <summary>
		/// The as-cast gives null whenever the foreground dialog is anything other than a
		/// QuestDetailsDialog.
		/// </summary>
		static QuestDetailsDialog GetQuestDialog ()
		{
			return GlobalContext.GetService<DialogController> ().GetForegroundDialog () as QuestDetailsDialog;
		}

		//Step 2
		bool IsHeroAssignedToQuest()
		{
			QuestDetailsDialog dialog = GetQuestDialog ();

			return dialog != null && dialog.IsQuestReadyToStart();
		}

		//Step 3
		bool IsQuestStarted()
		{
			QuestDetailsDialog dialog = GetQuestDialog ();

			return dialog != null && dialog.IsQuestStarted ();
		}

		//Step 5
		bool IsQuestCollected()
		{
			// True once the quest details dialog is no longer in front, whether it was closed or
			// another dialog now covers it.
			QuestDetailsDialog dialog = GetQuestDialog ();

			return dialog == null;
		}

        /// <summary>
        /// Returns true at the first map slot whose active reward has condition type QUEST and a
        /// negative TimeLeft. A TimeLeft of -1 qualifies and 0 does not. With no slots, or no such
        /// reward, the result is false.
        /// </summary>
        public override bool IsReadyToStart()
        {
            var mapSlots = GlobalContext.GetModel<IGameState>().Profile.MapSlots;
            foreach (var mapSlot in mapSlots)
            {
                var mapReward = mapSlot.ActiveMapReward;
                if (mapReward != null && mapReward.RewardDefinition.ConditionType == Meta.Definitions.EConditionType.QUEST)
                {
                    if (mapReward.TimeLeft < 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
