/*
 * Runs the victory screen as a sequence driven by the Animator: match rewards count into reward
 * cells, the chest drops its rewards into the same or new cells, a rune bag drops, and rune and
 * unlocked-hero rewards show before Finish. SetMatchData and SetReward set Animator bools that
 * choose the path, and SplitRewards sorts an incoming reward and divides it into match, chest and
 * hero rune lists. Entering or leaving named states starts coroutines, and each one ends by firing
 * the NextStep trigger. ShowResult is not overridden, so progress comes only from Animator states,
 * NextStep and the two click areas.
 */
using System.Collections;
using System.Collections.Generic;
using _SuperSpellSaga.Scripts.Game.UI;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Currencies;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Currencies.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.HeroSelection;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Helpers;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using Assets.Source.Prefabed;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityUtilities.Animation;
using UnityUtilities.Animation.AnimationEvents.Helpers;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.MatchResult
{

    public class MatchVictoryWidget : MatchResultWidget
    {
        #region Inspector Variables

        [SerializeField]
        ClickablePanel clickArea;

        [SerializeField]
        ClickablePanel runeBagClickArea;

        [SerializeField]
        Animator animator;

        [SerializeField]
        RewardCellFactory rewardCellFactory;

        [SerializeField]
        RewardList rewardList;

        [SerializeField]
        RewardChestWidget chest;

        [SerializeField]
        [PrefabLink]
        HeroRunesRewardWidget runeBagRewardWidget;

        [SerializeField]
        [PrefabLink]
        Rewards.RewardWidgets.UnlockedHeroesRewardWidget unlockedHeroesWidget;

        [SerializeField]
        float chestRewardShowDelay;

        [SerializeField]
        float matchRewardDelay = 1f;

        [SerializeField]
        float matchRewardEndDelay = 1f;

        [SerializeField]
        ChestKeysWidget keyWidget;

        [SerializeField]
        CurrencyParticleAnimator chestParticleAnimator;
  
        /// <summary>
        /// Wait before a bonus is counted onto an existing cell. It is also used only when a
        /// currency definition exists.
        /// </summary>
        [SerializeField]
        float bonusCountUpDelay = .2f;

        #endregion

        /// <summary>
        /// Holds one cell per reward type. A chest reward whose type already has a cell shows as a
        /// bonus on that cell rather than as a new one.
        /// </summary>
        private Dictionary<ERewardType, RewardCell> rewardCells;
        /// <summary>
        /// SplitRewards refills these lists on each SetReward. Chest rewards drop one by one, match
        /// rewards count first, and hero runes go to the rune bag and unlocked-heroes widgets.
        /// </summary>
        private List<IReward> chestRewards;
        private List<IReward> matchRewards;
        private List<HeroRunesReward> heroRuneRewards;
        /// <summary>
        /// Kept for the key display, which is refreshed from Keys when a key is consumed.
        /// </summary>
        private Character hero;

        protected override void InitializeWidget()
        {
            base.InitializeWidget();

            this.matchRewards = new List<IReward>();
            this.chestRewards = new List<IReward>();
            this.heroRuneRewards = new List<HeroRunesReward>();

            this.rewardCells = new Dictionary<ERewardType, RewardCell>(ERewardTypeComparer.Instance);

            // The state names must match the Animator controller exactly. Entering or leaving
            // these states is what starts each stage.
            this.animator.AddEventListener(EAnimatorStateEventTypes.StateEntered, "Match Rewards", this.OnShowMatchRewards);
            this.animator.AddEventListener(EAnimatorStateEventTypes.StateEntered, "Show Chest Rewards", this.OnShowChestRewards);
            // Leaving the rune bag state, not entering it, starts the final chest drop.
            this.animator.AddEventListener(EAnimatorStateEventTypes.StateLeft, "Show Rune Bag", this.OnRuneBagShown);
            this.animator.AddEventListener(EAnimatorStateEventTypes.StateEntered, "Show Rune Rewards", this.OnShowRuneBagRewards);

            this.chest.Hide();

            this.clickArea.OnClickedEvent += this.OnClicked;
            this.runeBagClickArea.OnClickedEvent += OnRuneBagClicked;
        }

        private void OnShowRuneBagRewards()
        {
            // Chains rune rewards, then unlocked heroes, then Finish, each started from the
            // previous widget's completion callback.
            this.runeBagRewardWidget.ShowRewards(OnRuneBagRewardsShown);
        }

        private void OnRuneBagRewardsShown()
        {
            this.unlockedHeroesWidget.ShowRewards(OnUnlockedHeroesShown);
        }

        private void OnUnlockedHeroesShown()
        {
            this.Finish();
        }

        private void OnRuneBagClicked()
        {
            this.TriggerNextStep();
        }

        private void OnClicked()
        {
            this.Finish();
        }

        public override void SetMatchData(IGameMode gameMode, Character hero)
        {
            base.SetMatchData(gameMode, hero);

            // These bools decide whether the Animator enters the chest and reward states.
            // RewardsReceived is set later, only by SetReward.
            this.animator.SetBool("ChestAvailable", gameMode.WithTreasureBox);
            this.animator.SetBool("HasRewards", gameMode.WithRewards);

            this.hero = hero;
            // Shows the hero's key count as it stands before any chest reward.
            this.keyWidget.SetAmount(hero.Keys, 5);
        }

        public override void SetReward(Reward reward)
        {
            base.SetReward(reward);

            // SplitRewards must run first, because SetupMatchRewards builds cells from the freshly
            // filled match list.
            this.SplitRewards(reward.Rewards);
            this.SetupMatchRewards();

            this.runeBagRewardWidget.SetRewards(this.heroRuneRewards);
            // Both widgets get the same hero rune list.
            this.unlockedHeroesWidget.SetRewards(this.heroRuneRewards);

            this.SetHasRunes(this.heroRuneRewards.Count > 0);

            // When there are chest rewards the display shows one more key, e.g. 2 keys show as 3,
            // until Event_ConsumeKey resets it to hero.Keys.
            if (this.chestRewards.Count > 0)
            {
                this.keyWidget.SetAmount(this.hero.Keys + 1, 5);
            }
            else
            {
                this.keyWidget.SetAmount(this.hero.Keys, 5);
            }

            // ChestOpened is true only when a chest reward exists. RewardsReceived is set once the
            // reward lists are ready.
            this.animator.SetBool("ChestOpened", this.chestRewards.Count > 0);
            this.animator.SetBool("RewardsReceived", true);
        }

        private void OnRuneBagShown()
        {
            this.StartCoroutine(this.ShowRuneBagReward());
        }

        private IEnumerator ShowRuneBagReward()
        {
            // The rune bag is one more chest drop. After it the chest is emptied and the sequence
            // moves on.
            yield return this.StartCoroutine(this.chest.DropReward());
            this.chest.SetEmpty();
            this.TriggerNextStep();
        }

        private void OnShowChestRewards()
        {
            this.StartCoroutine(this.ShowChestRewards());
        }

        private IEnumerator ShowChestRewards()
        {
            foreach (var chestReward in this.chestRewards)
            {
                // Each chest reward waits for its own drop animation before it shows.
                yield return this.StartCoroutine(this.chest.DropReward());

                bool isBonus = true;
                RewardCell renderer;
                // With no cell for this type yet, a new cell goes into the next container slot,
                // indexed by the current cell count. An existing cell from the match rewards makes
                // this reward a bonus.
                if (!this.rewardCells.TryGetValue(chestReward.RewardType, out renderer))
                {
                    isBonus = false;

                    renderer = this.rewardCellFactory.CreateCell(chestReward.RewardType);
                    renderer.transform.SetParent(this.rewardList.GetContainer(this.rewardCells.Count), false);

                    this.rewardCells.Add(chestReward.RewardType, renderer);
                }

                // Unity's bool check skips the display when no usable cell exists.
                if (renderer)
                {
                    var currency = GlobalContext.GetService<CurrencyService>().GetCurrencyDefinition(chestReward.RewardType);

                    // Only rewards with a currency definition get particles flying from the
                    // chest's drop pivot to the cell, along with a reward list count update.
                    if (currency != null)
                    {
                        this.chestParticleAnimator.StopParticles();
                        this.chestParticleAnimator.SetParticleMaterial(currency.ParticleMaterial);
                        this.chestParticleAnimator.SpawnParticles(this.chest.DropPivot.position);
                        this.chestParticleAnimator.AttractParticles(renderer.ParticlePivot);
                        this.rewardList.SetRewardCount(this.rewardCells.Count, true);
                    }

                    if (isBonus)
                    {
                        if (currency != null)
                        {
                            yield return new WaitForSeconds(this.bonusCountUpDelay);
                        }
                        // The bonus count-up starts but is not awaited, so the next drop can begin
                        // while it runs. A new cell's ShowReward is awaited instead.
                        this.StartCoroutine(renderer.ShowBonus(chestReward.Amount));
                    }
                    else
                    {
                        if (currency != null)
                        {
                            yield return new WaitForSeconds(this.chestRewardShowDelay);
                        }

                        yield return this.StartCoroutine(renderer.ShowReward(chestReward));
                    }
                }
            }

            //nothing to show didnt drop runes
            if (this.heroRuneRewards.Count == 0)
            {
                // Without rune rewards no rune bag drop follows, so the chest is marked empty here
                // rather than in ShowRuneBagReward.
                this.chest.SetEmpty();
            }

            this.TriggerNextStep();
        }

        private void OnShowMatchRewards()
        {
            this.StartCoroutine(this.ShowMatchRewards());
        }

        private IEnumerator ShowMatchRewards()
        {
            // One WaitForSeconds instance is reused for every step.
            var delay = new WaitForSeconds(this.matchRewardDelay);

            for (int i = 0; i < matchRewards.Count; ++i)
            {
                var matchReward = matchRewards[i];
                RewardCell renderer;
                // Rewards without a cell are skipped and add no wait. For the others ShowReward
                // starts without being awaited, so cells count up staggered: three rewards with a
                // 1s delay start at 0s, 1s and 2s, and NextStep fires at 3s plus
                // matchRewardEndDelay.
                if (this.rewardCells.TryGetValue(matchReward.RewardType, out renderer))
                {
                    this.StartCoroutine(renderer.ShowReward(matchReward, false));
                    yield return delay;
                }
            }

            yield return new WaitForSeconds(this.matchRewardEndDelay);

            this.TriggerNextStep();
        }

        private void SetupMatchRewards()
        {
            foreach (var matchReward in this.matchRewards)
            {
                RewardCell cell;
                // Cells are created hidden so the later steps can reveal them. Rewards of the same
                // type share one cell.
                if (!this.rewardCells.TryGetValue(matchReward.RewardType, out cell))
                {
                    cell = this.rewardCellFactory.CreateCell(matchReward.RewardType);

                    if (cell != null)
                    {
                        cell.transform.SetParent(this.rewardList.GetContainer(this.rewardCells.Count), false);
                        cell.Hide();

                        this.rewardCells.Add(matchReward.RewardType, cell);
                    }
                }
            }

            // The count uses the number of match rewards, not the number of cells, and is set
            // without animation.
            this.rewardList.SetRewardCount(this.matchRewards.Count, false);
        }

        private void SplitRewards(List<IReward> rewards)
        {
            this.matchRewards.Clear();
            this.chestRewards.Clear();
            this.heroRuneRewards.Clear();

            // Sorting happens in a list taken from the pool, and that list is returned to the pool
            // at the end.
            var sortedRewards = ListPool<IReward>.GetCopy(rewards);
            sortedRewards.Sort(this.SortRewards);

            foreach (var reward in sortedRewards)
            {
                // Hero runes are always kept apart. Other types the cell factory does not support
                // are dropped.
                if (reward.RewardType == ERewardType.HERO_RUNES)
                {
                    this.heroRuneRewards.Add((HeroRunesReward)reward);
                }
                else if (this.rewardCellFactory.SupportsReward(reward.RewardType))
                {
                    var simpleReward = reward as SimpleValueReward;
                    if (simpleReward != null)
                    {
                        // Extended match rewards go to the chest, except stage points, which are
                        // split between match and chest.
                        if (simpleReward.WasExtendedMatchReward)
                        {
                            if (simpleReward.RewardType == ERewardType.STAGE_POINTS)
                            {
                                //stage point calculation => its better to have a bit more => ceil
                                var stagePointsMatchReward = Mathf.CeilToInt(simpleReward.Amount / 2f);
                                // E.g. 5 extended stage points give 3 to the match and 2 to the
                                // chest, and 4 give 2 and 2.
                                var stagePointsChestReward = simpleReward.Amount - stagePointsMatchReward;

                                //clone needed because extends simplereward

                                this.matchRewards.Add(new SimpleValueReward()
                                {
                                    RewardType = ERewardType.STAGE_POINTS,
                                    Value = stagePointsMatchReward,
                                    WasExtendedMatchReward = false
                                });
                                // The chest part keeps WasExtendedMatchReward true and the match
                                // part false. Both are new objects, so the original reward is not
                                // modified.
                                this.chestRewards.Add(new SimpleValueReward()
                                {
                                    RewardType = ERewardType.STAGE_POINTS,
                                    Value = stagePointsChestReward,
                                    WasExtendedMatchReward = true
                                });
                            }
                            else
                            {
                                this.chestRewards.Add(reward);
                            }
                        }
                        else
                        {
                            this.matchRewards.Add(reward);
                        }
                    }
                    else
                    {
                        // Rewards that are not SimpleValueReward go to the chest.
                        this.chestRewards.Add(reward);
                    }
                }
            }

            ListPool<IReward>.Pool(sortedRewards);
        }

        private void TriggerNextStep()
        {
            this.animator.SetTrigger("NextStep");
        }

        private void SetHasRunes(bool hasRunes)
        {
            this.animator.SetBool("HasRunes", hasRunes);
        }

        private int SortRewards(IReward x, IReward y)
        {
            // Orders by the rank from GetRewardSortingOrder, so stage points come before soft
            // currency, hard currency, hero runes and spell points.
            return this.GetRewardSortingOrder(x.RewardType).CompareTo(this.GetRewardSortingOrder(y.RewardType));
        }

        private int GetRewardSortingOrder(ERewardType rewardType)
        {
            switch (rewardType)
            {
                case ERewardType.STAGE_POINTS:
                    return 0;
                case ERewardType.SOFT_CURRENCY:
                    return 1;
                case ERewardType.HARD_CURRENCY:
                    return 2;
                case ERewardType.HERO_RUNES:
                    return 3;
                case ERewardType.SPELL_POINTS:
                    return 4;
            }

            // Unlisted types rank 100, so they come after the five ranked types.
            return 100;
        }

        private void Event_ShowLockedChest()
        {
            this.chest.Spawn(true);
        }

        private void Event_SpawnChest()
        {
            this.chest.Spawn(false);
        }

        private void Event_OpenChest()
        {
            this.chest.Open();
        }

        private void Event_ConsumeKey()
        {
            // Resets the key display to hero.Keys, removing the extra key that SetReward showed
            // when the chest had rewards.
            this.keyWidget.SetAmount(this.hero.Keys, 5);
        }
    }
}
