/*
 * Lists the player's unlocked heroes as pooled cells ordered by their definition's SortingOrder,
 * and tracks which cell is highlighted. SetHeroes returns the existing cells to the pool before
 * rebuilding the list. UpdateSelection then marks each cell as selectable, on a quest, or in the
 * main slot, for the slot being filled. Clicking a cell only raises OnHeroClicked with its hero;
 * the highlight changes when a caller passes that hero to Select. The layout is computed once per
 * rebuild and then switched off.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.UISystem.Components;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Extensions;
using UnityUtilities.Pooling;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop
{
    public class QuestHeroSelectionWidget : AWidget
    {
        [SerializeField]                        private float                     scrollDuration = 0.25f;
        [SerializeField]                        private ScrollRectScroller        scroller;
        [SerializeField]                        private QuestHeroCellRenderer     heroListCellPrefab;
        [SerializeField]                        private ContentSizeFitter         contentSizeFitter;
        [SerializeField]                        private LayoutGroup               selectionListContainer;
        private                                 QuestHeroCellRenderer             selectedCell;
        private                                 List<QuestHeroCellRenderer>       cells;
        private                                 ComponentPool<QuestHeroCellRenderer> cellPool;
        
        public event Action<Character>                                            OnHeroClicked;

        public Character                                                          SelectedHero => selectedCell != null ? selectedCell.Hero : null;

        protected override void InitializeWidget()
        {
            base.InitializeWidget();
            
            cells   = new List<QuestHeroCellRenderer>(25);
            cellPool = new ComponentPool<QuestHeroCellRenderer>(selectionListContainer.transform, heroListCellPrefab, 25);
        }

        private void OnEnable() => RebuildLayout();

        /// <summary>
        /// The layout group and the size fitter are enabled just long enough to compute positions
        /// and content size at once. They are then disabled, so the arrangement stays fixed until
        /// the next rebuild, which happens on enable and after SetHeroes.
        /// </summary>
        private void RebuildLayout()
        {
            selectionListContainer.enabled = true;
            contentSizeFitter.enabled      = true;
            LayoutRebuilder.ForceRebuildLayoutImmediate(selectionListContainer.rectTransform());
            contentSizeFitter.enabled      = false;
            selectionListContainer.enabled = false;
        }

        public void Clear()
        {
            // Deselects first so that no pooled cell keeps its selected look.
            Deselect();
            foreach (QuestHeroCellRenderer cell in cells)
            {
                cell.ClearCell();
                cellPool.Pool(cell);
            }

            cells.Clear();
        }

        public void SetHeroes(List<Character> heroes)
        {
            Clear();

            // Sorts a pooled copy so that the caller's list keeps its order; the copy goes back to
            // ListPool once the cells are built.
            List<Character> sortedHeroes = ListPool<Character>.Get(heroes.Count);
            sortedHeroes.AddRange(heroes);
            sortedHeroes.Sort(SortHeroes);
            
            foreach (Character hero in sortedHeroes)
            {
                // Locked heroes get no cell, so Select and UpdateSelection never reach them.
                if (hero.IsLocked())
                {
                    continue;
                }
                
                QuestHeroCellRenderer cell = cellPool.Get();
                cell.SetHero(hero);
                // cell is declared inside the loop, so each lambda captures its own cell.
                cell.ClickCallback = () => OnCellClicked(cell);
                cells.Add(cell);
            }

            ListPool<Character>.Pool(sortedHeroes);

            RebuildLayout();
        }

        public void UpdateSelection(ManaDefinition requiredManaType, bool isMainSlot, Character mainHero)
        {
            foreach (QuestHeroCellRenderer cell in cells)
            {
                // A null mana requirement accepts every hero.
                bool hasMatchingManaType = requiredManaType == null || cell.Hero.CharacterDefinition.SpellTree.HasManaType(requiredManaType);
                bool isOnQuest           = cell.Hero.RunningQuest != null && cell.Hero.RunningQuest.GetState() == Meta.Map.MapReward.ERewardStates.Running;
                // For a support slot, the hero in the main slot is excluded: with mainHero X, X's
                // cell is unselectable, so one hero cannot fill both roles. Heroes on a running
                // quest are never selectable.
                bool isSelectable        = (isMainSlot || cell.Hero != mainHero) && hasMatchingManaType && !isOnQuest;

                cell.SetSelectable(isSelectable);
                cell.SetIsOnQuest(isOnQuest);
                cell.SetIsMainSlot(isMainSlot);
            }
        }

        public void ScrollToSelectedHero()
        {
            if (selectedCell != null)
            {
                scroller.ScrollTo(selectedCell.rectTransform(), scrollDuration, DG.Tweening.Ease.Linear);
            }
        }

        public void ScrollToFirstHero()
        {
            if (cells.Count > 0)
            {
                scroller.ScrollTo(cells[0].rectTransform(), scrollDuration, DG.Tweening.Ease.Linear);
            }
        }

        public void Select(Character hero)
        {
            // Returns early when this hero is already selected; a hero that has no cell leaves the
            // selection unchanged.
            if (SelectedHero == hero)
            {
                return;
            }

            foreach (QuestHeroCellRenderer cell in cells)
            {
                if (cell.Hero == hero)
                {
                    Select(cell);
                    break;
                }
            }
        }

        private void Select(QuestHeroCellRenderer cell)
        {
            // Selecting the current cell again does nothing; otherwise the old cell loses its
            // highlight before the new one gains it.
            if (cell != selectedCell)
            {
                Deselect();
                
                selectedCell = cell;
                selectedCell.SetSelected(true);
            }
        }

        public void Deselect()
        {
            if (selectedCell != null)
            {
                selectedCell.SetSelected(false);
                selectedCell = null;
            }
        }

        private void OnCellClicked(QuestHeroCellRenderer cell)
        {
            OnHeroClicked.TryInvoke(cell.Hero);
        }
        
        /// <summary>
        /// Ascending SortingOrder. List.Sort is not stable, so heroes with equal order can appear
        /// in either order.
        /// </summary>
        private int SortHeroes(Character x, Character y)
        {
            return x.CharacterDefinition.SortingOrder.CompareTo(y.CharacterDefinition.SortingOrder);
        }
    }
}
