/*
 * Presents a finished spell upgrade as a dialog driven by an Animator. Opening fills the labels,
 * hero and card from the context's upgrade result, prepares the pooled value widgets and fires the
 * first NextStep trigger. Listeners on named animator states then run each phase: a coroutine
 * drains the spell-point bar, the value widgets are revealed one after another, and the click area
 * is rearmed. Each phase advances by firing NextStep, and entering the hide-finished state
 * requests close. An early click skips the animations and jumps the displays to their final state.
 * Setup must fill spellUpgradeResult and valuesToShow before any state handler runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.QuestRewardDialog;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using Assets.Source.Prefabed;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Animation;
using UnityUtilities.Animation.AnimationEvents.Helpers;
using UnityUtilities.Extensions;
using UnityUtilities.UI.Helpers;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellUpgrade
{
    public class SpellUpgradeDialog : ADialog
    {
        /// <summary>
        /// Delay in seconds between revealing consecutive value widgets; every widget except the
        /// last waits this long before the next one starts.
        /// </summary>
        [SerializeField] private float    valueShowInterval = 0.3f;
        /// <summary>
        /// Together with valueLists this sets the pool size: each list gets this many widgets, so 2
        /// lists and 3 per row give 6 widgets and at most 6 displayed values.
        /// </summary>
        [SerializeField] private int      valueWidgetsPerRow = 3;
        [SerializeField] private Transform[] valueLists;
        /// <summary>
        /// Template cloned into every value list in InitializeView; the clones are reused across
        /// openings rather than created per upgrade.
        /// </summary>
        [SerializeField] private SpellValueUpgradeWidget valueWidgetPrefab;

        [SerializeField] private Animator animator;
        [SerializeField] private LocalizedTextComponent spellNameTxt;
        [SerializeField] private LocalizedTextComponent spellCategoryTxt;
        [SerializeField] private LocalizedTextComponent spellLevelTxt;
        [SerializeField] private LocalizedTextComponent progressTxt;
        [SerializeField] private UnityUtilities.UI.impl.ProgressBar progressBar;
        [SerializeField] private Image       categoryIcon;
        [SerializeField] private Button      clickArea;
        [SerializeField] private LocalizedTextComponent heroNameTxt;
        [SerializeField] private LocalizedTextComponent xpIncomeTxt;
        [SerializeField] private HeroAnchor  heroAnchor;
        [SerializeField, PrefabLink] private SpellCardVisualizer spellCardVisualizer;

        
        /// <summary>
        /// Set by Setup on each open and read later by the progress coroutine, the skip handler and
        /// CollectValues, so it must be assigned before those run.
        /// </summary>
        private SpellUpgradeResult spellUpgradeResult;
        
        /// <summary>
        /// Whole pool of instantiated widgets, in row order: all widgets of the first list come
        /// first, then all of the second, and so on.
        /// </summary>
        private List<SpellValueUpgradeWidget> valueWidgets;
        /// <summary>
        /// The leading part of the pool that was given data in SetupValueWidgets, in display order;
        /// the reveal coroutine walks only this list.
        /// </summary>
        private List<SpellValueUpgradeWidget> valuesToShow;

        protected override void InitializeView()
        {
            base.InitializeView();
            
            // Capacity matches the exact pool size so neither list has to grow.
            valueWidgets = new List<SpellValueUpgradeWidget>(valueLists.Length * valueWidgetsPerRow);
            valuesToShow = new List<SpellValueUpgradeWidget>(valueLists.Length * valueWidgetsPerRow);
            foreach (var valueList in valueLists)
            {
                for (int i = 0; i < valueWidgetsPerRow; i++)
                {
                    var widget = Instantiate(valueWidgetPrefab, valueList, false);
                    valueWidgets.Add(widget);
                }
            }

            // Puts the card visualizer's renderers on the "UI" sorting layer once, so it draws
            // with the dialog.
            spellCardVisualizer.gameObject.SetSortingLayerInHierarchy("UI", true);
            
            // Each listener fires when the animator enters the named state, and each handler ends
            // its phase by firing NextStep or by closing, which lets the state sequence drive the
            // whole dialog.
            animator.AddEventListener(EAnimatorStateEventTypes.StateEntered, "ProgressBarAnimation", OnAnimateProgressbar);
            animator.AddEventListener(EAnimatorStateEventTypes.StateEntered, "ValuePresentation", OnPresentValues);
            animator.AddEventListener(EAnimatorStateEventTypes.StateEntered, "WaitForClick", OnWaitForClick);
            animator.AddEventListener(EAnimatorStateEventTypes.StateEntered, "HideFinished", OnHidden);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            
            // The card visualizer is activated on open and deactivated in OnClose, so it is
            // visible only while the dialog is open.
            spellCardVisualizer.gameObject.SetActive(true);
            
            var context = GetContext<SpellUpgradeDialogContext>();
            Setup(context.UpgradeResult);
            // Setup has to finish first, because the first NextStep starts the state sequence
            // whose handlers read the fields it fills.
            TriggerNextStep();
        }

        protected override void OnClose()
        {
            base.OnClose();
            
            spellCardVisualizer.gameObject.SetActive(false);
        }

        /// <summary>
        /// Fills every static display from the upgrade result and rearms the click area to skip, so
        /// a reopened dialog starts fresh rather than in its previous end state.
        /// </summary>
        private void Setup(SpellUpgradeResult spellUpgrade)
        {
            spellUpgradeResult = spellUpgrade;
            
            var spell = spellUpgradeResult.Spell;
            spellNameTxt.SetText(new LocalizedText(spell.SpellDefinition.Description.Name));
            spellCategoryTxt.SetText(new LocalizedText(spell.SpellDefinition.Category.CategoryName));
            categoryIcon.sprite = spell.SpellDefinition.Category.UiIcon;

            spellLevelTxt.SetText(new LocalizedNumber(spell.Level));

            // Shows the spell's current points against the points consumed by the upgrade, with a
            // full bar; the progress coroutine later animates both toward the post-upgrade state.
            progressTxt.SetText(new LocalizedText("label_spellPointProgress_spellUpgrade", spell.SpellPoints, spellUpgradeResult.ConsumedSpellPoints));
            progressBar.SetProgress(1);

            spellCardVisualizer.SetSpell(spell.SpellDefinition);

            // Until the wait-for-click state is reached, a click skips the animations instead of
            // advancing.
            SetClickAreaCallback(OnSkipAnimation);

            // The hero is found by going up two ownership levels from the spell.
            var characterDefinition = spell.Owner.Owner.CharacterDefinition;
            heroNameTxt.SetText(new LocalizedText(characterDefinition.Details.CharacterName));
            // A new hero instance is cloned from the definition's UI prefab on every Setup and
            // handed to the anchor.
            heroAnchor.SetHero(Instantiate(characterDefinition.UiPrefab));

            xpIncomeTxt.SetText(new LocalizedRewardAmount(spellUpgrade.EarnedHeroXp));
            
            SetupValueWidgets();
        }

        /// <summary>
        /// Hides the whole pool, then fills and shows only as many widgets as there are changed
        /// values, and finally hides any rows that hold none of them.
        /// </summary>
        private void SetupValueWidgets()
        {
            valuesToShow.Clear();
            // cleanup
            foreach (var widget in valueWidgets)
            {
                // A zero scale together with ignoreLayout removes an unused widget from sight and
                // from the row's layout, so it leaves no gap.
                widget.transform.localScale = Vector3.zero;
                widget.Hide();
                widget.RequireComponent<LayoutElement>().ignoreLayout = true;
            }

            var valueEntries = CollectValues(spellUpgradeResult.Spell.SpellDefinition.Description, spellUpgradeResult.Spell.Level);
            int valueCount = 0;
            foreach (var valueEntry in valueEntries)
            {
                var widget = valueWidgets[valueCount];
                widget.Setup(valueEntry.Icon, valueEntry.Title, valueEntry.OldValue, valueEntry.NewValue);
                widget.transform.localScale = Vector3.one;
                widget.RequireComponent<LayoutElement>().ignoreLayout = false;
                valuesToShow.Add(widget);
                valueCount++;
                // Values beyond the pool size are dropped: with 6 widgets and 8 entries, only the
                // first 6 entries are displayed.
                if (valueCount >= valueWidgets.Count)
                {
                    break;
                }
            }

            // Rows needed for the shown values, rounded up: 4 values at 3 per row give ceil(1.33)
            // = 2 rows, so the first two lists stay visible and any others collapse.
            int activeRows = Mathf.CeilToInt((float) valueCount / valueWidgetsPerRow);
            for (int i = 0; i < valueLists.Length; i++)
            {
                var widgetList = valueLists[i];
                if (i < activeRows)
                {
                    widgetList.RequireComponent<LayoutElement>().ignoreLayout = false;
                    widgetList.localScale = Vector3.one;
                }
                else
                {
                    widgetList.RequireComponent<LayoutElement>().ignoreLayout = true;
                    widgetList.localScale = Vector3.zero;
                }
            }
        }

        private void OnPresentValues()
        {
            // Stops any coroutine still running from an earlier phase, such as the progress
            // animation, before the reveal starts.
            StopAllCoroutines();
            StartCoroutine(ShowValueWidgets());
        }

        /// <summary>
        /// Reveals all widgets except the last at fixed intervals, then reveals the last one with a
        /// finish callback, so NextStep fires only after that widget has finished its own value
        /// animation.
        /// </summary>
        private IEnumerator ShowValueWidgets()
        {
            var delayYield = new WaitForSeconds(valueShowInterval);
            // Count minus one excludes the last widget from the timed loop; with an empty list
            // this is -1 and the loop does not run.
            int widgetCount = valuesToShow.Count - 1;
            for (int i = 0; i < widgetCount; i++)
            {
                var widget = valuesToShow[i];
                widget.Show();
                yield return delayYield;
            }

            // With an empty list there is no last widget, so the sequence advances directly.
            if (valuesToShow.Count == 0)
            {
                OnAllValuesShown();
                yield break;
            }

            // Only the last widget gets the callback, so the sequence advances once, for example
            // after widgets 0 and 1 wait 0.3 s each and widget 2 completes.
            var lastWidget = valuesToShow[valuesToShow.Count - 1];
            lastWidget.Show(OnAllValuesShown);
        }

        private void OnAllValuesShown()
        {
            TriggerNextStep();
        }

        private void OnAnimateProgressbar()
        {
            // Stops leftover coroutines so only one progress animation can drive the bar and the
            // text.
            StopAllCoroutines();
            StartCoroutine(AnimateProgressBar());
        }

        /// <summary>
        /// From this state on a click advances the sequence instead of skipping.
        /// </summary>
        private void OnWaitForClick()
        {
            SetClickAreaCallback(TriggerNextStep);
        }

        /// <summary>
        /// Interpolates the spell points from their pre-upgrade amount down to the remaining amount
        /// over the length of the current animator state, while the remaining requirement and the
        /// bar fall to zero.
        /// </summary>
        private IEnumerator AnimateProgressBar()
        {
            // The current layer-0 state is ProgressBarAnimation when this starts, so the
            // count-down lasts exactly as long as that state's clip.
            float animationLength = animator.GetCurrentAnimatorStateInfo(0).length;
            
            float duration = 0;

            int requiredSpellPointsForUpgrade = spellUpgradeResult.ConsumedSpellPoints;
            
            // The pre-upgrade amount is the current points plus the consumed points: 4 remaining
            // and 10 consumed give a start of 14 and an end of 4.
            int startAmount = (int) spellUpgradeResult.Spell.SpellPoints + requiredSpellPointsForUpgrade;
            int endAmount = (int) spellUpgradeResult.Spell.SpellPoints;

            var progressText = new LocalizedText("label_spellPointProgress_spellUpgrade", startAmount, requiredSpellPointsForUpgrade);
            // At the halfway point of that example the text shows 9 points with 5 still required,
            // and the bar stands at 0.5.
            while (duration < animationLength)
            {
                float progress = duration / animationLength;
                int currentSpellPoints = Mathf.RoundToInt(Mathf.Lerp(startAmount, endAmount, progress));
                int currentRequiredPoints = Mathf.RoundToInt(Mathf.Lerp(requiredSpellPointsForUpgrade, 0, progress));
                
                progressText.SetParameters(currentSpellPoints, currentRequiredPoints);
                progressTxt.SetText(progressText);
                progressBar.SetProgress(1 - progress);
                
                yield return null;
                // Time is added after the yield, so the first frame always shows the start values;
                // a zero-length state skips the loop and jumps straight to the final values.
                duration += Time.deltaTime;
            }

            // Writes the exact end values, because the loop stops before progress reaches 1.
            progressText.SetParameters(endAmount, 0);
            progressTxt.SetText(progressText);
            progressBar.SetProgress(0);
            TriggerNextStep();
        }

        /// <summary>
        /// Jumps to the end state: the Skip trigger moves the animator, the coroutines stop, and
        /// the bar and text show the final values directly.
        /// </summary>
        private void OnSkipAnimation()
        {
            animator.SetTrigger("Skip");
            StopAllCoroutines();
            progressBar.SetProgress(0);
            progressTxt.SetText(new LocalizedText("label_spellPointProgress_spellUpgrade",
                spellUpgradeResult.Spell.SpellPoints, 0));

            // Every pooled widget is told to show instantly, not just those in valuesToShow.
            foreach (var widget in valueWidgets)
            {
                widget.ShowInstant();
            }
            
            // After a skip, the next click advances the sequence instead of skipping again.
            SetClickAreaCallback(TriggerNextStep);
        }
        
        private void OnHidden()
        {
            RequestClose();
        }
        
        /// <summary>
        /// Removes all earlier listeners first, so a click runs exactly one callback and the modes
        /// never stack.
        /// </summary>
        private void SetClickAreaCallback(UnityEngine.Events.UnityAction callback)
        {
            clickArea.onClick.RemoveAllListeners();
            clickArea.onClick.AddListener(callback);
        }

        private void TriggerNextStep()
        {
            animator.SetTrigger("NextStep");
        }

        /// <summary>
        /// Builds the before-and-after list for a spell reaching newLevel: category entries with
        /// leveled power appear only when their computed power changes, and every upgrade detail
        /// always appears, even when its value is unchanged.
        /// </summary>
        private List<DetailEntry> CollectValues(SpellDescriptionDefinition spellDescription, int newLevel)
        {
            // The previous level is assumed to be exactly one below the new one.
            int oldLevel = newLevel - 1;

            var orderedEntries = new List<SpellDetailsEntry>(spellDescription.DetailEntries);
            // Sorts a copy by category so that entries of the same category appear together,
            // without reordering the definition's own list.
            orderedEntries.Sort((x, y) => x.Category.CompareTo(y.Category));
            
            // Capacity covers the case where every entry is added.
            var returnList = new List<DetailEntry>(spellDescription.DetailEntries.Count + spellDescription.UpgradeDetails.Count);
            foreach (var valueField in orderedEntries)
            {
                var definition = valueField.Category;
                
                if (definition.ValueType == SpellDetailsCategoryDefinition.ECategoryValueTypes.LeveledPower)
                {
                    // The stored value must parse as an integer, or int.Parse throws and the
                    // dialog setup fails.
                    int basePower = int.Parse(valueField.Value);

                    int originalPower = SpellDefinition.GetCalculatedPower(oldLevel, basePower);
                    int newPower = SpellDefinition.GetCalculatedPower(newLevel, basePower);

                    // An entry whose computed power is the same at both levels is left out, so it
                    // takes up no widget.
                    if (newPower != originalPower)
                    {
                        returnList.Add(new DetailEntry()
                        {
                            Icon = definition.CategoryIcon,
                            Title = new LocalizedText(definition.CategoryName),
                            NewValue = newPower,
                            OldValue = originalPower
                        });
                    }
                }
            }

            // Upgrade details bypass both the category filter and the change check.
            foreach (var upgradeEntry in spellDescription.UpgradeDetails)
            {
                int originalPower = SpellDefinition.GetCalculatedPower(oldLevel, upgradeEntry.BasePower);
                int newPower = SpellDefinition.GetCalculatedPower(newLevel, upgradeEntry.BasePower);
                
                returnList.Add(new DetailEntry()
                {
                    Icon     = upgradeEntry.Icon,
                    Title    = new LocalizedText(upgradeEntry.Title),
                    NewValue = newPower,
                    OldValue = originalPower
                });
            }

            return returnList;
        }

        /// <summary>
        /// Display data for one value widget: icon, title, and the power before and after the
        /// upgrade.
        /// </summary>
        private class DetailEntry
        {
            public Sprite Icon;
            public ILocalizedText Title;
            public int OldValue;
            public int NewValue;
        }
    }
}
