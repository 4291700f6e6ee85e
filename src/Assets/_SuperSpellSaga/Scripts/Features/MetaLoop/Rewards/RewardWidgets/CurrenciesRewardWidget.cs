/*
 * Shows currency rewards as cells, one cell per reward, started on a timer one after another, then
 * waits for a press and shrinks and destroys the cells before Finish. The cells and rewards lists
 * are index-aligned: cell i always shows reward i. OnPointerDown and the coroutines share
 * currentState: a press during Presenting jumps to all cells shown, and a press during
 * WaitingForClick starts the hiding.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityUtilities.UI;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards.RewardWidgets
{
    public class CurrenciesRewardWidget
        : RewardWidget<SimpleValueReward>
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
        private float showInterval = 0.25f;

        [SerializeField]
        private float hideDuration = 0.5f;

        [SerializeField]
        private CurrencyRewardCell cellPrefab;

        [SerializeField]
        private UILayouter cellContainer;

        [NonSerialized]
        private EShowStates currentState;

        /// <summary>
        /// Both lists are created in InitializeWidget, so it must run before SetRewards.
        /// </summary>
        private List<CurrencyRewardCell> cells;
        private List<SimpleValueReward> rewards;

        protected override void InitializeWidget()
        {
            base.InitializeWidget();
            this.cells = new List<CurrencyRewardCell>(3);
            this.rewards = new List<SimpleValueReward>(5);
        }

        /// <summary>
        /// Any cells left from an earlier call are destroyed first, so cells and rewards stay the
        /// same length.
        /// </summary>
        public override void SetRewards(List<SimpleValueReward> rewards)
        {
            Clear();
            this.rewards.Clear();
            this.rewards.AddRange(rewards);

            for (int i = 0; i < rewards.Count; i += 1)
            {
                CurrencyRewardCell cell = Instantiate(this.cellPrefab, this.cellContainer.transform, worldPositionStays: false);
                this.cells.Add(cell);
            }
        }

        private void Clear()
        {
            var cells = this.cells;
            for (int i = 0; i < cells.Count; i += 1)
            {
                CurrencyRewardCell cell = cells[i];
                // Unparenting takes the cell out of the layout container at once, since Destroy
                // only completes at the end of the frame.
                cell.transform.SetParent(null);
                Destroy(cell.gameObject);
            }

            cells.Clear();
        }

        /// <summary>
        /// The cells' ShowReward coroutines were started on this widget, so StopAllCoroutines halts
        /// them together with PresentRewards before every cell is shown in its final state.
        /// </summary>
        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
            if (this.currentState == EShowStates.WaitingForClick)
            {
                this.currentState = EShowStates.Hiding;
            }
            else if (this.currentState == EShowStates.Presenting)
            {
                StopAllCoroutines();

                var cells = this.cells;
                var rewards = this.rewards;
                for (int i = 0; i < cells.Count; i += 1)
                {
                    CurrencyRewardCell cell = cells[i];
                    cell.ShowInstant(rewards[i]);
                }

                StartCoroutine(WaitForClick());
            }
        }

        protected override void ShowRewards()
        {
            this.cellContainer.RebuildLayout();
            StartCoroutine(PresentRewards());
        }

        private IEnumerator PresentRewards()
        {
            this.currentState = EShowStates.Presenting;
            // Waits one frame after Presenting is set, before the first cell starts.
            yield return null;

            var intervalYield = new WaitForSeconds(this.showInterval);
            var cells = this.cells;
            var rewards = this.rewards;
            for (int i = 0; i < cells.Count; i += 1)
            {
                // Each cell's animation runs as its own coroutine, so with the default 0.25 s
                // interval the reveals overlap rather than waiting for one another.
                StartCoroutine(cells[i].ShowReward(rewards[i]));
                yield return intervalYield;
            }

            yield return StartCoroutine(WaitForClick());
        }

        /// <summary>
        /// Polls each frame until a press sets Hiding. The cells then scale to zero over
        /// hideDuration and are destroyed before Finish, so the next presentation starts with no
        /// cells.
        /// </summary>
        private IEnumerator WaitForClick()
        {
            this.currentState = EShowStates.WaitingForClick;

            while (this.currentState != EShowStates.Hiding)
            {
                yield return null;
            }

            var cells = this.cells;
            for (int i = 0; i < cells.Count; i += 1)
            {
                CurrencyRewardCell cell = cells[i];
                cell.transform.DOScale(Vector3.zero, this.hideDuration);
            }

            yield return new WaitForSeconds(this.hideDuration);
            Clear();
            Finish();
        }

        protected override bool HasRewardsToShow()
        {
            return this.rewards.Count > 0;
        }

    }
}
