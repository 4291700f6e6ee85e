/*
 * Shows one spell-point reward: its spell card, texts for the spell, category, level and hero, and
 * a pair of progress bars toward the spell's next upgrade. SetReward derives the points the spell
 * had before the reward and the points it has now, and sets the bars and progress text to match.
 * ShowProgress then animates the old-amount bar and the counter text from the old total to the new
 * one and invokes a callback. ShowProgressInstantly jumps to the end state instead. Both paths
 * keep writing into a single LocalizedText instance whose parameters are updated.
 */
using System.Collections;
using Assets.Source.Prefabed;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.UI.Helpers;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.QuestRewardDialog
{
    public class SpellPointRewardVisualizer : AWidget
    {
        [SerializeField]
        private float animationDuration = 0.5f;

        [SerializeField]
        private LocalizedTextComponent rewardAmountTxt;

        [SerializeField]
        private LocalizedTextComponent spellNameTxt;

        [SerializeField]
        private LocalizedTextComponent categoryNameTxt;

        [SerializeField]
        private Image spellCategoryIcon;

        [SerializeField]
        private LocalizedTextComponent spellLevelTxt;

        [SerializeField]
        private ProgressBar spellPointProgressbar;

        [SerializeField]
        private ProgressBar oldAmountProgressbar;

        [SerializeField]
        private LocalizedTextComponent spellPointProgressTxt;

        [SerializeField]
        private HeroAnchor heroAnchor;

        [SerializeField]
        private LocalizedTextComponent heroNameTxt;

        [SerializeField, PrefabLink]
        private SpellCardVisualizer spellCardVisualier;
        
        /// <summary>
        /// Spell points before the reward, after the reward, and the cost of the next upgrade; a
        /// required amount of 0 means there is no next level, and the animation is skipped.
        /// </summary>
        private int oldPointAmount;
        private int newPointAmount;
        private int requiredPointAmount;

        /// <summary>
        /// Reused by SetProgress through SetParameters, so each animated frame does not build a new
        /// localized text.
        /// </summary>
        private LocalizedText progressText;

        protected override void InitializeWidget()
        {
            base.InitializeWidget();
            // Puts the card's sprite renderers on the "UI" sorting layer so the world-space card
            // draws together with the UI.
            this.spellCardVisualier.gameObject.SetSortingLayerInHierarchy("UI", false);
            this.progressText = new LocalizedText("label_spellPointProgress_questRewards", this.oldPointAmount, this.requiredPointAmount);

            this.spellPointProgressbar.SetProgress(0);
            this.oldAmountProgressbar.SetProgress(0);
        }

        public void SetReward(SpellPointsReward reward)
        {
            this.spellCardVisualier.SetSpell(reward.Spell.SpellDefinition);

            // Unlocking rewards show a "new spell" label in place of the amount.
            if (reward.DidUnlockSpell)
            {
                this.rewardAmountTxt.SetText(new LocalizedText("label_newSpell_questRewards"));
            }
            else
            {
                this.rewardAmountTxt.SetText(new LocalizedRewardAmount(reward.SpellPoints));
            }
            
            this.spellNameTxt.SetText(new LocalizedText(reward.Spell.SpellDefinition.Description.Name));
            this.categoryNameTxt.SetText(new LocalizedText(reward.Spell.SpellDefinition.Category.CategoryName));

            this.spellCategoryIcon.sprite = reward.Spell.SpellDefinition.Category.UiIcon;
            this.spellLevelTxt.SetText(new LocalizedNumber((int) reward.Spell.Level));

            this.heroNameTxt.SetText(new LocalizedText(reward.Hero.CharacterDefinition.Details.CharacterName));
            this.heroAnchor.SetHero(Instantiate(reward.Spell.Owner.Owner.CharacterDefinition.UiPrefab));

            // The spell's points already include the reward, so the old amount is found by
            // subtraction, clamped at 0. Example: a spell now at 30 points after a reward of 12
            // had 18 before.
            this.oldPointAmount = Mathf.Max((int) reward.Spell.SpellPoints - reward.SpellPoints, 0);
            this.newPointAmount = (int) reward.Spell.SpellPoints;

            // At the top level there is no cost to measure against, so both bars are empty and the
            // text shows only the point total.
            if (!reward.Spell.HasNextLevel())
            {
                this.requiredPointAmount = 0;

                this.oldAmountProgressbar.SetProgress(0f);
                this.spellPointProgressbar.SetProgress(0);

                this.spellPointProgressTxt.SetText(new LocalizedNumber(this.newPointAmount));
            }
            else
            {
                // Continuing the example with a cost of 50: the main bar is set to 30/50 = 0.6 and
                // the old-amount bar is forced to 18/50 = 0.36; the text starts at 18 of 50.
                this.requiredPointAmount = reward.Spell.GetUpgradeCost().SpellPoints;
                this.spellPointProgressTxt.SetText(new LocalizedText("label_spellPointProgress_questRewards", this.oldPointAmount, this.requiredPointAmount));
                
                this.spellPointProgressbar.SetProgress(1f * this.newPointAmount / this.requiredPointAmount);
                this.oldAmountProgressbar.ForceProgressUpdate(1f * this.oldPointAmount / this.requiredPointAmount);
            }
        }

        public void ShowProgress(System.Action callback)
        {
            StopAllCoroutines();
            StartCoroutine(AnimateProgress(callback));
        }

        /// <summary>
        /// Stops a running ShowProgress animation, and that animation's callback is then not
        /// invoked. Nothing changes when there is no next level.
        /// </summary>
        public void ShowProgressInstantly()
        {
            StopAllCoroutines();
            if (this.requiredPointAmount > 0)
            {
                SetProgress((float) this.newPointAmount / this.requiredPointAmount, this.newPointAmount);
            }
        }

        private void SetProgress(float progress, int currentPoints)
        {
            this.oldAmountProgressbar.SetProgress(progress);
            this.progressText.SetParameters(currentPoints, this.requiredPointAmount);
            this.spellPointProgressTxt.SetText(this.progressText);
        }

        /// <summary>
        /// The old-amount bar moves from the old to the new fraction over animationDuration, and
        /// the counter is interpolated and rounded in step. In the example, at half time the bar is
        /// at 0.48 and the text shows 24. Both fractions are clamped to 0..1 for the bar.
        /// </summary>
        private IEnumerator AnimateProgress(System.Action callback)
        {
            if (this.requiredPointAmount > 0)
            {
                float duration = 0f;

                float oldProgress = Mathf.Clamp01((float) this.oldPointAmount / this.requiredPointAmount);
                float newProgress = Mathf.Clamp01((float) this.newPointAmount / this.requiredPointAmount);

                while (duration < this.animationDuration)
                {
                    float timeProgress = duration / this.animationDuration;
                    float progress = Mathf.Lerp(oldProgress, newProgress, timeProgress);
                    int currentAmount = Mathf.RoundToInt(Mathf.Lerp(this.oldPointAmount, this.newPointAmount, timeProgress));

                    SetProgress(progress, currentAmount);

                    yield return null;
                    duration += Time.deltaTime;
                }

                // Sets the exact end values, since the loop exits on elapsed time and its last
                // frame may stop short of the target.
                SetProgress(newProgress, this.newPointAmount);
            }

            // The callback runs also when there is no next level; in that case it runs right away
            // inside StartCoroutine, before ShowProgress returns.
            callback.Invoke();
        }
    }
}
