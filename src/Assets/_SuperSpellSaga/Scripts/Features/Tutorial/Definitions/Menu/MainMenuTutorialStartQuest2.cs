/*
 * A shorter variant of the start-quest tutorial with a single guided hint that asks the player to
 * open a quest. The main dialog is locked against dragging and scrolling on the Map tab.
 * Completion is reported before that hint, and scrolling is unlocked once the quest dialog is in
 * front. Its start condition matches the first start-quest tutorial.
 */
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
using System.Collections.Generic;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Definitions.Menu
{
    [CreateAssetMenu (fileName = "Tutorial_", menuName = "SuperSpellSaga/Tutorial/Menu/03a StartQuest2", order = 1)]
    public class MainMenuTutorialStartQuest2 : AMainMenuTutorialSequenceDefinition
    {
        [SerializeField]
        TutorialUIPanelScript uiPanel;

        [SerializeField]
        TutorialUiContextPanelScript openQuestContext;

        public override IEnumerable<ITutorialStep> GetTutorialSteps(ITutorialController controller)
        {
            // Dragging is disabled between the two Map-tab waits and scrolling after the second,
            // so the map is locked before the hint appears.
            yield return new WaitForMainDialogTabTutorialStep(EMainDialogTabs.Map, false);

            yield return CustomTutorialStep.Create(() => { GetMainDialog().SetDragable(false); });
            yield return new WaitForMainDialogTabTutorialStep(EMainDialogTabs.Map);

            yield return CustomTutorialStep.Create(() => { GetMainDialog().SetScrollable(false); });

            // Unlike the first start-quest tutorial, completion is reported before any guided
            // hint, so the hint and the scroll unlock follow the notification.
            yield return new NotifyFinishedTutorialStep();

            //Step 1
            yield return new GuidedUiTutorialStep(uiPanel, "tutorial_startquest2_hint1_title", "tutorial_startquest2_hint1_text", openQuestContext, null, IsQuestPanelOpen);

            // Restores scrolling only after IsQuestPanelOpen has let the hint step pass.
            yield return CustomTutorialStep.Create(() => { GetMainDialog().SetScrollable(true); });
        }

        /// <summary>
        /// True at the first map-slot reward of type QUEST whose TimeLeft is below zero. Otherwise
        /// false.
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

        bool IsQuestPanelOpen()
        {
            QuestDetailsDialog dialog = GetQuestDialog();

            // Any foreground dialog that is not a QuestDetailsDialog makes the as-cast null, so
            // this stays false.
            return dialog != null;
        }

		static QuestDetailsDialog GetQuestDialog ()
		{
			return GlobalContext.GetService<DialogController> ().GetForegroundDialog () as QuestDetailsDialog;
		}

		static MainDialog GetMainDialog ()
		{
			return GlobalContext.GetService<DialogController> ().GetDialog<MainDialog> (false);
		}
	}
}
