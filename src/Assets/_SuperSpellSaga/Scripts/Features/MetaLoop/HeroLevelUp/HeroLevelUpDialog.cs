/*
 * Shows the celebration for a hero who just gained a level: name, subtitle, old and new level,
 * health before and after, the mana types its spell tree uses, a spawned preview character and an
 * XP bar. The bar starts full and drains to the leftover XP while the animator plays. Animator
 * state-entry events drive the flow: entering "ProgressBarAnimation" starts the draining
 * coroutine, and entering "Finished" marks the sequence as done. Until then a click fires the
 * animator's Skip trigger; after it, a click closes the dialog. Setup, the coroutine and the click
 * handler share the XP figures computed in Setup.
 */
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using GameUtilities.Communication.Registries.impl;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Animation;
using UnityUtilities.Animation.AnimationEvents.Helpers;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.HeroLevelUp
{
    public class HeroLevelUpDialog : ADialog
    {
        #region Fields

        [SerializeField]
        private LocalizedTextComponent heroNameTxt;

        [SerializeField]
        private LocalizedTextComponent heroSubtitleTxt;

        [SerializeField]
        private LocalizedTextComponent oldLevelText;

        [SerializeField]
        private LocalizedTextComponent newLevelText;

        [SerializeField]
        private LocalizedTextComponent healthTxt;

        [SerializeField]
        private LocalizedTextComponent healthUpgradeTxt;

        [SerializeField]
        private LocalizedTextComponent progressBarTxt;

        [SerializeField]
        private ProgressBar progressBar;

        [SerializeField]
        private Animator animator;

        [SerializeField]
        private HeroAnchor heroAnchor;

        [SerializeField]
        private Button clickArea;

        [SerializeField]
        private Image[] manaTypeIcons;

        /// <summary>
        /// Character from the dialog context; its Level and Xp must already reflect the new level
        /// when the dialog opens.
        /// </summary>
        private Character character;

        /// <summary>
        /// Preview spawned from the character's UI spine prefab; Setup destroys the previous one
        /// before spawning so reopening does not stack previews.
        /// </summary>
        private UISpineCharacter characterInstance;

        /// <summary>
        /// XP needed to get from the old level to the new one; it fills the bar completely at the
        /// start.
        /// </summary>
        private int requiredXpForLevelUp;
        /// <summary>
        /// Needed XP plus the character's leftover Xp, so it is the count shown before draining and
        /// always at least requiredXpForLevelUp if Xp is not negative.
        /// </summary>
        private int totalXp;

        /// <summary>
        /// Set true on open and false only when the "Finished" state is entered; OnClicked uses it
        /// to choose between skipping and closing.
        /// </summary>
        private bool isAnimationRunning;

        #endregion


        #region Protected methods

        protected override void InitializeView()
        {
            base.InitializeView();

            // The listener names are animator state names and must match the controller, or the
            // bar never animates and the dialog never leaves skip mode.
            animator.AddEventListener(EAnimatorStateEventTypes.StateEntered, "ProgressBarAnimation",
                this.OnShowProgress);

            animator.AddEventListener(EAnimatorStateEventTypes.StateEntered, "Finished",
                this.OnAnimationFinished);

            clickArea.onClick.AddListener(this.OnClicked);
        }


        private void OnClicked()
        {
            // Stops the draining coroutine so it cannot overwrite the end values written on the
            // next two lines.
            StopAllCoroutines();
            progressBar.SetProgress(0f);
            // Writes the same end state the coroutine reaches: leftover XP against 0.
            progressBarTxt.SetText(new LocalizedText("label_levelProgress_heroLevelUp", totalXp - requiredXpForLevelUp, 0));

            if (this.isAnimationRunning)
            {
                Debug.Log("Skip animation");
                // isAnimationRunning stays true until "Finished" is entered, so each click before
                // then fires Skip again rather than closing.
                animator.SetTrigger("Skip");
            }
            else
            {
                RequestClose();
            }
        }


        protected override void OnOpen()
        {
            base.OnOpen();
            HeroLevelUpDialogContext dialogContext = GetContext<HeroLevelUpDialogContext>();
            character = dialogContext.Character;

            Setup(character);

            // Set after Setup so the first click counts as a skip, not a close.
            this.isAnimationRunning = true;
        }

        #endregion


        private void Setup(Character character)
        {
            CharacterDetailsDefinition characterDetails = character.CharacterDefinition.Details;
            heroNameTxt.SetText(new LocalizedText(characterDetails.CharacterName));
            heroSubtitleTxt.SetText(new LocalizedText(characterDetails.CharacterSubtitle));
            // Level already holds the new value, so the old level is Level - 1.
            oldLevelText.SetText(new LocalizedText("label_level_heroLevelUp", character.Level - 1));

            // At the cap the new-level text shows a max-level label instead of a number.
            if (character.IsMaxLevel)
            {
                newLevelText.SetText(new LocalizedText("label_maxLevel_heroLevelUp"));
            }
            else
            {
                newLevelText.SetText(new LocalizedText("label_level_heroLevelUp", character.Level));
            }

            // Example: if the old level requires 100 XP and the character kept 30 Xp, totalXp is
            // 130 and the text starts with 130 and 100 on a full bar.
            requiredXpForLevelUp = character.CharacterDefinition.GetRequiredXpForLevel(character.Level - 1);
            totalXp = requiredXpForLevelUp + character.Xp;
            progressBarTxt.SetText(new LocalizedText("label_levelProgress_heroLevelUp", totalXp, requiredXpForLevelUp));
            progressBar.SetProgress(1f);

            int newHealthPoints = character.HealthPoints;

            // Health shown is the old level's value, with the gain beside it; for example 100 old
            // and 120 new shows 100 with an upgrade of 20.
            int oldHealthPoints = character.CharacterDefinition.GetHealthPoints(character.Level - 1);
            healthTxt.SetText(new LocalizedNumber(oldHealthPoints));
            healthUpgradeTxt.SetText(new LocalizedRewardAmount(newHealthPoints - oldHealthPoints));

            if (characterInstance != null)
            {
                Destroy(characterInstance.gameObject);
            }

            characterInstance = Instantiate(character.CharacterDefinition.UiSpinePrefab);
            heroAnchor.SetHero(characterInstance);

            // Pooled list, returned at the end of Setup; it must not be kept past that point.
            List<ManaDefinition> manaTypes = ListPool<ManaDefinition>.Get();
            character.CharacterDefinition.SpellTree.GetUsedManaTypes(manaTypes);
            // Extra mana types beyond the icon slots are dropped: 4 types and 3 icons show 3, and
            // 1 type hides the other 2 icons.
            int numberOfValidTypes = Mathf.Min(manaTypes.Count, manaTypeIcons.Length);

            for (int i = 0; i < manaTypeIcons.Length; i++)
            {
                Image manaIconImg = manaTypeIcons[i];

                if (i < numberOfValidTypes)
                {
                    manaIconImg.enabled = true;
                    manaIconImg.sprite = manaTypes[i].UiIcon;
                }
                else
                {
                    manaIconImg.enabled = false;
                }
            }

            ListPool<ManaDefinition>.Pool(manaTypes);
        }


        private void OnShowProgress()
        {
            // Stopping first keeps re-entering the state from running two coroutines that would
            // write the bar at once.
            StopAllCoroutines();
            StartCoroutine(PerformProgressAnimation());
        }

        private void OnAnimationFinished()
        {
            this.isAnimationRunning = false;
        }

        #region Animation Events (trigger using strings!)

        /// <summary>
        /// Called by an animation event through its method name, not from code, so renaming it
        /// silently stops the level-up animation on the preview.
        /// </summary>
        private void Event_PlayLevelUpAnimation()
        {
            characterInstance.PlayLevelUpAnimation();
        }

        #endregion


        private IEnumerator PerformProgressAnimation()
        {
            // Read on state entry, so this is the length of the "ProgressBarAnimation" state on
            // layer 0, and the drain lasts exactly that long.
            float animationDuration = animator.GetCurrentAnimatorStateInfo(0).length;
            // One LocalizedText is reused and only its parameters change each frame.
            LocalizedText progressText = new LocalizedText("label_levelProgress_heroLevelUp", totalXp, requiredXpForLevelUp);
            int remainingXp = totalXp - requiredXpForLevelUp;
            float time = 0;

            while (time < animationDuration)
            {
                float progress = time / animationDuration;
                // Example with totalXp 130, leftover 30 and required 100: halfway through, the
                // text shows 80 and 50 and the bar sits at 0.5.
                int currentXp = Mathf.RoundToInt(Mathf.Lerp(totalXp, remainingXp, progress));
                int currentRequiredXp = Mathf.RoundToInt(Mathf.Lerp(requiredXpForLevelUp, 0, progress));

                progressText.SetParameters(currentXp, currentRequiredXp);
                progressBarTxt.SetText(progressText);
                progressBar.SetProgress(1f - progress);

                // The first frame shows progress 0; time advances only after each frame is drawn.
                yield return null;

                time += Time.deltaTime;
            }

            // The loop ends before progress reaches exactly 1, so the final values are set
            // explicitly here.
            progressBar.SetProgress(0f);
            progressText.SetParameters(remainingXp, 0);
            progressBarTxt.SetText(progressText);
        }
    }
}
