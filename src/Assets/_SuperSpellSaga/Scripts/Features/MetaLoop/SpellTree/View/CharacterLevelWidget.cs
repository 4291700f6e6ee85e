/*
 * Shows a character's level, XP text and level progress bar, and runs coroutine XP-fill and
 * level-up animations. SetCharacter stores the character and refreshes through UpdateUI, which
 * reads level, XP and required XP from it. The Animate coroutines instead take explicit XP numbers
 * from the caller and never read the stored character. Every path except AnimateLevelUp first
 * clears the animator's Upgradeable flag. AnimateLevelUp sets that flag and then waits for the
 * length of the clip playing on layer 0.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.Localization;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityEngine;
using UnityEngine.Serialization;
using UnityUtilities.Animation;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree.View
{
    public class CharacterLevelWidget : AWidget
    {
        [SerializeField]
        private Animator animator;
        [SerializeField]
        private LocalizedTextComponent levelTxt;
        [SerializeField]
        private LocalizedTextComponent xpProgressTxt;
        [SerializeField]
        private ProgressBar levelProgressBar;
        [SerializeField]
        private Transform currencyTarget;

        /// <summary>
        /// Null until SetCharacter is called; UpdateUI then only clears the flag and returns.
        /// </summary>
        private Character character;

        public Transform CurrencyTarget
        {
            get { return currencyTarget; }
        }

        protected override void InitializeWidget()
        {
            base.InitializeWidget();
            // Starts the bar empty so it shows nothing before a character is set.
            levelProgressBar.SetProgress(0f);
        }

        public void SetCharacter(Character character)
        {
            this.character = character;
            UpdateUI();
        }

        /// <summary>
        /// Counts the XP label from oldXp to newXp over duration seconds of frame time and keeps
        /// the bar at zero. Example: with duration 1, oldXp 100 and newXp 200, the label shows 150
        /// after 0.5 s.
        /// </summary>
        public IEnumerator AnimateMaxLevelProgress(float duration, int oldXp, int newXp)
        {
            SetUpgradeable(false);
            levelProgressBar.SetProgress(0f);
            float time = 0f;
            var progressText = new LocalizedText("label_xp_maxLevel", oldXp);
            while (time <= duration)
            {
                float progress = (time / duration);
                int currentXp = Mathf.RoundToInt(Mathf.Lerp(oldXp, newXp, progress));
                progressText.SetParameters(currentXp);
                xpProgressTxt.SetText(progressText);

                yield return null;
                // Time advances after the yield, so the first frame shows exactly oldXp. The loop
                // ends on the first frame where elapsed time passes duration.
                time += Time.deltaTime;
            }
            // Writes the end value once more because the last loop frame usually stops short of
            // progress 1.
            progressText.SetParameters(newXp, newXp);
            xpProgressTxt.SetText(progressText);
        }

        public IEnumerator AnimateProgress(float duration, int oldXp, int newXp, int requiredXp)
        {
            SetUpgradeable(false);
            float time = 0f;
            // Clamps so the bar never passes full. With oldXp 80, newXp 130 and requiredXp 100, it
            // animates 80 to 100 and ends at progress 1.0.
            newXp = Mathf.Min(newXp, requiredXp);
            var progressText = new LocalizedText("label_xp_progress", oldXp, requiredXp);
            while (time <= duration)
            {
                float progress = (time / duration);
                int currentXp = Mathf.RoundToInt(Mathf.Lerp(oldXp, newXp, progress));
                // The float cast avoids integer division, which would give 0 until the bar is
                // full.
                levelProgressBar.SetProgress((float)currentXp / requiredXp);
                progressText.SetParameters(currentXp, requiredXp);
                xpProgressTxt.SetText(progressText);

                yield return null;
                time += Time.deltaTime;
            }
            levelProgressBar.SetProgress((float)newXp / requiredXp);
            progressText.SetParameters(newXp, requiredXp);
            xpProgressTxt.SetText(progressText);
        }
        
        public IEnumerator AnimateLevelUp()
        {
            SetUpgradeable(true);
            // Waiting for the end of the frame lets the animator apply Upgradeable before the
            // layer-0 clip is read. The [0] index needs a clip playing on that layer.
            yield return new WaitForEndOfFrame();
            float animationDuration = animator.GetCurrentAnimatorClipInfo(0)[0].clip.length;
            yield return new WaitForSeconds(animationDuration);
        }

        public void UpdateUI()
        {
            SetUpgradeable(false);
            if (character == null)
            {
                return;
            }
            // At max level the bar is emptied and the text shows total XP with no threshold.
            if (character.IsMaxLevel)
            {
                levelProgressBar.SetProgress(0f);
                levelTxt.SetText(new LocalizedText("label_maxLevel_levelWidget"));
                xpProgressTxt.SetText(new LocalizedText("label_xp_maxLevel", character.Xp));
            }
            else
            {
                levelTxt.SetText(new LocalizedText("label_level_levelWidget", character.Level));
                xpProgressTxt.SetText(new LocalizedText("label_xp_progress", character.Xp, character.GetRequiredXpForLevelUp()));
                // Both values are cast to int and the divisor to float, so the division is
                // fractional: 30 XP of 120 gives 0.25.
                float progress = (int)character.Xp / (float)(int)character.GetRequiredXpForLevelUp();
                levelProgressBar.SetProgress(progress);
            }
        }
        
        private void SetUpgradeable(bool isUpgradeable)
        {
            // Upgradeable is the only animator parameter this widget writes, and all of its state
            // changes go through here.
            animator.SetBoolSafe("Upgradeable", isUpgradeable);
        }
    }
}
