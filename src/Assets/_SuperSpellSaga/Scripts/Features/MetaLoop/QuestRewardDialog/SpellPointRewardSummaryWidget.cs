/*
 * Lists spell-point rewards as a column of cells that appear one at a time, then waits for a press
 * and shrinks them away before calling Finish. SetRewards rebuilds the cells from a sorted copy of
 * the rewards, capped at maxCells. ShowRewards runs the PresentSummary coroutine, which reveals
 * cells and then hands over to WaitForHiding. Pointer presses move the state machine forward:
 * during Presenting they reveal all cells at once, and during WaitingForClick they start hiding.
 * The cells stay in place until the next SetRewards or ResetSummary destroys them.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.QuestRewardDialog
{
    public class SpellPointRewardSummaryWidget 
        : RewardWidget<SpellPointsReward>
        , IPointerDownHandler
    {
        private enum EShowStates
        {
            None,
            Presenting,
            WaitingForClick,
            Hiding
        }

        [SerializeField]
        private int maxCells = 20;

        [SerializeField]
        private float cellShowDelay = 0.25f;

        [SerializeField]
        private float hideDuration = 0.5f;

        [SerializeField]
        private UILayouter listContainer;

        [SerializeField]
        private SpellPointRewardSummaryCell cellPrefab;
        
        [SerializeField]
        private Ease hideEase;

        /// <summary>
        /// Shared between the coroutines and OnPointerDown. WaitForHiding polls this field each
        /// frame, so a press that changes it ends the wait.
        /// </summary>
        [System.NonSerialized]
        private EShowStates currentState;

        private readonly List<SpellPointRewardSummaryCell> cells = new List<SpellPointRewardSummaryCell>();

        /// <summary>
        /// During Presenting, the reveal coroutine is stopped before all cells are shown at once
        /// and the hiding wait is started directly. Presses in None or Hiding do nothing.
        /// </summary>
        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
            if (this.currentState == EShowStates.Presenting)
            {
                this.currentState = EShowStates.WaitingForClick;

                StopAllCoroutines();

                var cells = this.cells;
                foreach (var cell in cells)
                {
                    cell.ShowInstant();
                }

                StartCoroutine(WaitForHiding());
            }
            else if (this.currentState == EShowStates.WaitingForClick)
            {
                this.currentState = EShowStates.Hiding;
            }
        }

        /// <summary>
        /// Counts cells, not rewards, so an empty reward list leads RewardWidget.ShowRewards
        /// straight to Finish.
        /// </summary>
        protected override bool HasRewardsToShow()
        {
            return this.cells.Count > 0;
        }

        /// <summary>
        /// Cells are unparented before Destroy so they leave the layout container right away,
        /// instead of staying until the end of the frame.
        /// </summary>
        public void ResetSummary()
        {
            this.currentState = EShowStates.None;
            var cells = this.cells;
            for (int i = 0; i < cells.Count; i++)
            {
                var cell = cells[i];
                cell.transform.SetParent(null);
                Destroy(cell.gameObject);
            }

            cells.Clear();
        }

        protected override void ShowRewards()
        {
            this.listContainer.RebuildLayout();

            StopAllCoroutines();
            StartCoroutine(PresentSummary());
        }

        /// <summary>
        /// The rewards are sorted on a pooled copy, so the caller's list keeps its order, and the
        /// copy goes back to the pool afterwards. Example: with 25 rewards and maxCells 20, only
        /// the first 20 after sorting get cells.
        /// </summary>
        public override void SetRewards(List<SpellPointsReward> rewards)
        {
            this.ResetSummary();

            var copiedRewards = ListPool<SpellPointsReward>.GetCopy(rewards);
            copiedRewards.Sort(SpellPointsReward.Sort);

            int shownRewards = Mathf.Min(this.maxCells, copiedRewards.Count);
            for (int i = 0; i < shownRewards; i++)
            {
                var reward = copiedRewards[i];
                var cell = Instantiate(this.cellPrefab, this.listContainer.transform, worldPositionStays: false);
                cell.SetReward(reward);
                // Cells start hidden; PresentSummary or a press makes them visible.
                cell.SetVisible(false);
                this.cells.Add(cell);
            }

            ListPool<SpellPointsReward>.Pool(copiedRewards);
        }

        private IEnumerator PresentSummary()
        {
            this.listContainer.transform.localScale = Vector3.one;

            this.currentState = EShowStates.Presenting;
            // Waits one frame after entering Presenting before the first cell appears.
            yield return null;

            // One WaitForSeconds instance is reused for every cell; with the default 0.25 s, eight
            // cells take about two seconds to reveal.
            var delayYield = new WaitForSeconds(this.cellShowDelay);
            var cells = this.cells;
            for (int i = 0; i < cells.Count; i += 1)
            {
                cells[i].SetVisible(true);
                yield return delayYield;
            }

            yield return StartCoroutine(WaitForHiding());
        }

        /// <summary>
        /// The loop ends only when OnPointerDown sets the state to Hiding. All cells then scale to
        /// zero with hideEase, and Finish runs after hideDuration, matching the length of the
        /// tweens.
        /// </summary>
        private IEnumerator WaitForHiding()
        {
            this.currentState = EShowStates.WaitingForClick;
            while (this.currentState == EShowStates.WaitingForClick)
            {
                yield return null;
            }

            this.currentState = EShowStates.Hiding;

            var cells = this.cells;
            foreach (var cell in cells)
            {
                cell.transform.DOScale(Vector3.zero, this.hideDuration).SetEase(this.hideEase);
            }
            
            yield return new WaitForSeconds(this.hideDuration);
            Finish();
        }
    }
}
