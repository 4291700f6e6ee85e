/*
 * Builds and manages the scrollable hero list. SetHeroes creates one cell per hero, sorted by
 * SortingOrder, or only refreshes the existing cells when the hero count is unchanged. Clicking a
 * cell closes any open selection. If that cell's hero is unlocked, the cell is hidden, the shared
 * SelectedHeroWidget opens at its position, and the list scrolls it into view. Clicking the
 * overlay's background closes it. The overlay's select and details buttons close the selection and
 * pass its hero to the registered callbacks. selectedRenderer is the one piece of selection state,
 * and HideSelection restores that cell's visibility before clearing it.
 */
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.UISystem.Components;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityUtilities.UI.impl;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.HeroSelection
{
    public class HeroListWidget : AWidget
    {
        [SerializeField]
        private SelectedHeroWidget selectedHeroWidget;

        [SerializeField]
        private HeroListCellRenderer heroCellPrefab;

        [SerializeField]
        private ScrollRectScroller scroller;

        [SerializeField]
        private UILayouter listLayouter;

        /// <summary>
        /// Seconds used when scrolling to a newly selected cell.
        /// </summary>
        [SerializeField]
        private float selectScrollDuration = 0.2f;

        private Action<Character> detailsCallback;

        private Action<Character> activateCallback;

        private HeroListCellRenderer selectedRenderer;

        /// <summary>
        /// Cells in sorted order; null until the first SetHeroes call. ScrollToHero and
        /// ScrollToActiveHero call Find on it directly, so SetHeroes must have run first.
        /// </summary>
        private List<HeroListCellRenderer> cells;

        protected override void InitializeWidget()
        {
            base.InitializeWidget();
            selectedHeroWidget.SelectCallback = OnActivateHero;
            selectedHeroWidget.ShowSpellTreeCallback = OnShowHeroDetails;
            selectedHeroWidget.ClickCallback += HideSelection;
            // Automatic layout is turned off; the list is laid out once through RebuildLayout
            // after the cells are built.
            listLayouter.DisableAutoLayouting();
            // Starts with the overlay hidden and no cell selected.
            HideSelection();
        }

        public void ScrollToHero(Character hero, float duration = 0f)
        {
            // Matches by Character reference; if no cell holds that hero, nothing scrolls.
            HeroListCellRenderer heroListCellRenderer = cells.Find((HeroListCellRenderer renderer) => renderer.CellData == hero);
            if (heroListCellRenderer != null)
            {
                scroller.ScrollTo(heroListCellRenderer.rectTransform(), duration);
            }
        }

        public void ScrollToActiveHero(float duration = 0f)
        {
            // Uses the first cell whose hero is active.
            HeroListCellRenderer heroListCellRenderer = cells.Find((HeroListCellRenderer renderer) => renderer.CellData.IsActive);
            if (heroListCellRenderer != null)
            {
                scroller.ScrollTo(heroListCellRenderer.rectTransform(), duration);
            }
        }

        public void SetHeroes(List<Character> heroes)
        {
            // A rebuild happens only when the count differs. With the same count, the existing
            // cells keep their current heroes and are just refreshed, so a different set of equal
            // length is not re-bound.
            if (cells == null || heroes.Count != cells.Count)
            {
                BuildList(heroes);
                return;
            }
            foreach (HeroListCellRenderer cell in cells)
            {
                cell.UpdateRenderer();
            }
        }

        private void BuildList(List<Character> heroes)
        {
            int count = heroes.Count;
            // Previous cells are destroyed before the list reference is replaced.
            if (cells != null)
            {
                // Clears the selection first, so selectedRenderer never points at a destroyed
                // cell.
                HideSelection();
                foreach (HeroListCellRenderer oldCell in cells)
                {
                    // Detached before Destroy, which takes effect only at the end of the frame, so
                    // RebuildLayout below sees only the new cells.
                    oldCell.transform.SetParent(null, false);
                    UnityEngine.Object.Destroy(oldCell.gameObject);
                }
            }
            cells = new List<HeroListCellRenderer>(count);
            // Sorts a copy, which leaves the caller's list order untouched.
            List<Character> list = new List<Character>(heroes);
            list.Sort(SortHeroes);
            foreach (Character item in list)
            {
                HeroListCellRenderer renderer = UnityEngine.Object.Instantiate(heroCellPrefab, listLayouter.transform, worldPositionStays: false);
                // The closure captures this renderer, so each cell reports itself when clicked.
                renderer.ClickCallback = delegate
                {
                    OnHeroSelected(renderer);
                };
                renderer.SetCellData(item);
                cells.Add(renderer);
            }
            listLayouter.RebuildLayout();
        }

        private void OnHeroSelected(HeroListCellRenderer renderer)
        {
            HideSelection();
            // Locked heroes cannot be selected; clicking them only closes any open selection.
            if (!(selectedRenderer == renderer) && !renderer.CellData.IsLocked())
            {
                selectedRenderer = renderer;
                // The cell stays hidden while the overlay covers it; HideSelection makes it
                // visible again.
                selectedRenderer.SetVisible(isVisible: false);
                // Moves the overlay to the cell's world position so it sits over the cell.
                selectedHeroWidget.transform.position = renderer.transform.position;
                selectedHeroWidget.Show(selectedRenderer.CellData);
                scroller.ScrollTo(selectedRenderer.rectTransform(), selectScrollDuration);
            }
        }

        public void HideSelection()
        {
            if (selectedRenderer != null)
            {
                selectedRenderer.SetVisible(isVisible: true);
                selectedRenderer = null;
            }
            selectedHeroWidget.Hide();
        }

        public void UpdateList()
        {
            if (cells != null)
            {
                foreach (HeroListCellRenderer cell in cells)
                {
                    cell.UpdateRenderer();
                }
            }
        }

        public void SetDetailsCallback(Action<Character> callback)
        {
            detailsCallback = callback;
        }

        public void SetActivateCharacterCallback(Action<Character> callback)
        {
            activateCallback = callback;
        }

        /// <summary>
        /// The selection is hidden before the callback runs. selectedHeroWidget.Hero is still valid
        /// then, because Hide does not clear it.
        /// </summary>
        private void OnActivateHero()
        {
            HideSelection();
            activateCallback.TryInvoke(selectedHeroWidget.Hero);
        }

        private void OnShowHeroDetails()
        {
            HideSelection();
            detailsCallback.TryInvoke(selectedHeroWidget.Hero);
        }

        /// <summary>
        /// Sorts ascending by SortingOrder cast to int; orders 3 and 1 put the second hero first.
        /// List.Sort is not stable, so heroes with equal orders have no fixed order.
        /// </summary>
        private int SortHeroes(Character x, Character y)
        {
            return ((int)x.CharacterDefinition.SortingOrder).CompareTo((int)y.CharacterDefinition.SortingOrder);
        }

        public bool IsAnyHeroSelected()
        {
            return selectedRenderer != null;
        }

        public void SetScrollable(bool isScrollable)
        {
            scroller.SetScrollable(isScrollable);
        }
    }
}
