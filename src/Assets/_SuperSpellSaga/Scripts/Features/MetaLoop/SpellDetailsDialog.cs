/*
 * Shows one spell's details in a dialog. It can show an owned spell (a `SpellVO`) or just a
 * definition at a given level. `OnContextChanged` first builds the fixed parts: name, icons, and
 * pooled detail rows wrapped in handlers. Then it refreshes level, progress and the handlers from
 * the spell's state, and sets up the upgrade button. Between `OnOpen` and `OnClose` it listens for
 * spell-upgraded and profile-updated signals, so the upgrade state stays current while the dialog
 * is shown. Select, upgrade and close are wired to buttons once in `InitializeView`. The layout is
 * driven by the animator bools HasNextLevel, IsSelectable and IsUpgradeable.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Extensions;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Services;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.BuyCurrency;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Buttons;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Currencies;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellUpgrade;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.UISystem.Extensions;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using Assets.Source.Prefabed;
using DG.Tweening;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Extensions;
using UnityUtilities.Pooling;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop
{
    public class SpellDetailsDialog : ADialog
    {
        [SerializeField] private RectTransform dialogContentContainer;
        [SerializeField] private Animator animator;
        [SerializeField] private SpellDetailsEntryWidget detailsEntryPrefab;

        [SerializeField] private LocalizedTextComponent spellNameTxt;
        [SerializeField] private Image spellIcon;
        [SerializeField] private Image categoryIcon;
        [SerializeField] private LocalizedTextComponent categoryTxt;
        [SerializeField] private Image manaTypeIcon;

        [SerializeField] private Image categoryBackground;

        [SerializeField] private LocalizedTextComponent manaTypeTxt;
        [SerializeField] private TextMeshProUGUI spellLevelTxt;
        [SerializeField] private TextMeshProUGUI spellPointsTxt;
        [SerializeField] private ProgressBar levelProgressBar;
        [SerializeField] private Transform detailsEntryContainer;
        [SerializeField] private Transform secondaryEntryContainer;
        [SerializeField] private DetailedInformationWidget detailedInformationWidget;
        [SerializeField] private TextMeshProUGUI upgradeCharacterXpTxt;
        
        [PrefabLink]
        [SerializeField] private LabelWithCurrencyButton upgradeButton;

        [PrefabLink]
        [SerializeField] private LabelButton selectButton;

        [PrefabLink]
        [SerializeField] private BaseButton closeButton;

        /// <summary>
        /// Entry widgets are reused across context changes. `UpdateStaticUI` returns every
        /// handler's widget to this pool before it takes new ones.
        /// </summary>
        private ComponentPool<SpellDetailsEntryWidget> detailsEntryPool;
        /// <summary>
        /// One handler per visible detail row, primary and secondary alike. `UpdateDynamicUI` walks
        /// this list to push level and spell-point state into the rows.
        /// </summary>
        private List<SpellDetailHandler> detailHandlers;

        /// <summary>
        /// Null when the dialog was opened from a definition only. Then the dialog is in preview
        /// mode: not selectable, no progress, and no upgrade section.
        /// </summary>
        private SpellVO spell;
        /// <summary>
        /// The level taken from the context. It is shown as the level when there is no spell, and
        /// it is also the level used to word the detailed-info popup messages.
        /// </summary>
        private int spellLevel;

        protected override void InitializeView()
        {
            base.InitializeView();
            detailHandlers = new List<SpellDetailHandler>();
            // The pool creates its widgets under the dialog's own transform, and six are made up
            // front. This covers the usual number of rows without allocating when the dialog first
            // fills.
            detailsEntryPool = new ComponentPool<SpellDetailsEntryWidget>(transform, detailsEntryPrefab, 6);
            detailsEntryPool.FillPool(6);

            selectButton.SetLabel(new LocalizedText("button_select_spellDetails"));
            selectButton.ClickCallback += UserActionSelect;

            upgradeButton.SetLabel(new LocalizedText("button_upgrade_spellDetails"));
            upgradeButton.ClickCallback += UserActionUpgrade;

            // These subscriptions are made once for the view's lifetime, unlike the signal
            // listeners, which are tied to open and close.
            closeButton.ClickCallback += RequestClose;
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            // The popup is hidden whenever the dialog opens, so a popup left visible from a
            // previous opening does not reappear.
            detailedInformationWidget.Hide(true);

            // Both listeners are removed again in `OnClose`, so a closed dialog does not react to
            // upgrades or profile changes.
            GlobalContext.GetSignal<SpellUpgradedSignal>().AddListener(OnSpellUpgraded);
            GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().AddListener(OnPlayerProfileUpdated);

            LayoutRebuilder.ForceRebuildLayoutImmediate(dialogContentContainer);
        }

        protected override void OnClose()
        {
            base.OnClose();
            GlobalContext.GetSignal<SpellUpgradedSignal>().RemoveListener(OnSpellUpgraded);
            GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().RemoveListener(OnPlayerProfileUpdated);
        }

        protected override void DestroyView()
        {
            base.DestroyView();
            detailsEntryPool.Dispose();
        }

        protected override void OnContextChanged()
        {
            base.OnContextChanged();
            // The static UI must be built before `UpdateDynamicUI`, because that method updates
            // the handlers it creates. The `spell` and `spellLevel` fields must be set first,
            // because all three update methods read them.
            var context = GetContext<SpellDetailsDialogContext>();

            spell = context.Spell;
            spellLevel = context.SpellLevel;

            UpdateStaticUI(context.SpellDefinition, context.SpellLevel);
            UpdateDynamicUI();
            UpdateUpgrading();
        }

        private void UpdateDynamicUI()
        {
            if (spell != null)
            {
                // Only an unlocked spell that is not already activated can be picked. In every
                // other case the select state is turned off.
                var isSelectable = !spell.IsActivated && !spell.IsLocked();
                SetSelectable(isSelectable);

                var progress = 0f;
                if (spell.IsLocked())
                {
                    // A locked spell is displayed as level 1 with an empty bar and no spell-point
                    // text, whatever its stored level is.
                    progress = 0;
                    spellLevelTxt.SetLocalizedText(new LocalizedNumber(1));
                    spellPointsTxt.text = string.Empty;
                }
                else
                {
                    spellLevelTxt.SetLocalizedText(new LocalizedNumber(spell.Level));
                    if (spell.HasNextLevel())
                    {
                        var maxSpellPoints = spell.GetUpgradeCost().SpellPoints;
                        // For example, 3 spell points against an upgrade cost of 10 gives progress
                        // 0.3, and the label receives the values 3 and 10.
                        progress = (float)spell.SpellPoints / maxSpellPoints;
                        spellPointsTxt.SetLocalizedText(new LocalizedText("label_spellPoints_spellDetails", spell.SpellPoints, maxSpellPoints));
                    }
                    else
                    {
                        // A spell at its last level shows a full bar and no point count, since
                        // there is no next cost to compare against.
                        progress = 1f;
                        spellPointsTxt.text = string.Empty;
                    }
                }
                levelProgressBar.SetProgress(progress);
                var hasEnoughSpellPoints = spell.HasEnoughSpellPointsForUpgrade();
                foreach (var d in detailHandlers)
                {
                    d.Update(spell.Level, hasEnoughSpellPoints);
                }
            }
            else
            {
                // Preview mode shows the context level but no progress.
                SetSelectable(false);
                spellLevelTxt.SetLocalizedText(new LocalizedNumber(spellLevel));
                spellPointsTxt.text = string.Empty;
                levelProgressBar.SetProgress(0f);
            }
        }

        private void UpdateStaticUI(SpellDefinition definition, int spellLevel)
        {
            // The name, category and mana type components receive localization keys, not final
            // strings.
            spellNameTxt.SetKey(definition.Description.Name);
            spellIcon.sprite = definition.Visuals.Icon;
            categoryIcon.sprite = definition.Category.UiIcon;
            categoryTxt.SetKey(definition.Category.CategoryName);
            manaTypeIcon.sprite = definition.ManaType.UiIcon;
            manaTypeTxt.SetKey(definition.ManaType.Name);

            categoryBackground.color = definition.Category.Color;

            // Without a spell this is false, so rows built for a preview never show the
            // upgradeable state.
            var hasEnoughSpellPoints = spell != null && spell.HasEnoughSpellPointsForUpgrade();

            foreach (var handler in detailHandlers)
            {
                // Each old handler gives its widget back when it is disposed. The list is then
                // cleared so a handler is never updated after its widget was reused.
                detailsEntryPool.Pool(handler.Dispose());
            }
            detailHandlers.Clear();

            // This sorts the definition's own list in place by category, so primary rows appear
            // grouped in category order.
            definition.Description.DetailEntries.Sort(SortDetailEntries);
            foreach (var detailsEntry in definition.Description.DetailEntries)
            {
                var detailsEntryWidget = detailsEntryPool.Get();
                detailsEntryWidget.transform.SetParent(detailsEntryContainer.transform);
                // Moving each widget to the end keeps the rows in the sorted order, even though
                // pooled widgets may still carry an earlier sibling position.
                detailsEntryWidget.transform.SetAsLastSibling();

                var spellDetailHandler = new PrimarySpellDetailHandler(detailsEntryWidget);
                spellDetailHandler.SetData(detailsEntry, spellLevel, hasEnoughSpellPoints);
                detailHandlers.Add(spellDetailHandler);
            }

            for (int i = 0; i < definition.Description.SecondaryEffectDetailEntries.Count; i++)
            {
                var detailsEntry = definition.Description.SecondaryEffectDetailEntries[i];
                var detailsEntryWidget = detailsEntryPool.Get();
                detailsEntryWidget.transform.SetParent(secondaryEntryContainer.transform);
                var handler = new SecondarySpellDetailHandler(detailsEntryWidget);
                handler.SetData(detailsEntry, spellLevel, hasEnoughSpellPoints);
                // Only secondary rows get the callback that opens the detailed-info popup.
                handler.SetShowDetailedInfoCallback(OnShowDetailedInfo);
                detailHandlers.Add(handler);
            }

            // The rows were just re-parented, so the layout is rebuilt now to size the dialog
            // correctly in this frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(dialogContentContainer);
        }

        private int SortDetailEntries(SpellDetailsEntry entryA, SpellDetailsEntry entryB)
        {
            // Orders entries by ascending category. Equal categories compare as zero, and the list
            // sort does not keep them in any set order.
            return entryA.Category.CompareTo(entryB.Category);
        }

        private void UpdateUpgrading()
        {
            if (spell != null && spell.HasNextLevel())
            {
                SetHasNextLevel(true);
                
                var nextSpellLevelConfig = spell.GetUpgradeCost();
                upgradeButton.SetAmount(nextSpellLevelConfig.SoftCurrency);
                // The profile currency is cast to int before it is compared with the cost.
                var hasEnoughCurrency = (int)GlobalContext.GetModel<IGameState>().Profile.SoftCurrency >= nextSpellLevelConfig.SoftCurrency;
                var isReadyForUpgrade = spell.SpellPoints >= nextSpellLevelConfig.SpellPoints;

                // Affordability and readiness are shown separately. The price look follows the
                // currency check, and clickability follows the spell-point check.
                upgradeButton.SetPurchaseable(hasEnoughCurrency);
                upgradeButton.SetInteractable(isReadyForUpgrade);

                if (isReadyForUpgrade && hasEnoughCurrency)
                {
                    SetUpgradeable(true);
                    // The hero XP text is only written when both conditions hold. Otherwise it
                    // keeps whatever value it had before.
                    upgradeCharacterXpTxt.SetLocalizedText(new LocalizedNumber(nextSpellLevelConfig.XpForHero));
                }
                else
                {
                    SetUpgradeable(false);
                }
            }
            else
            {
                // Preview mode and max-level spells both take this branch, and the upgrade fields
                // are left untouched.
                SetHasNextLevel(false);
            }
        }

        private void SetHasNextLevel(bool hasNextLevel)
        {
            animator.SetBool("HasNextLevel", hasNextLevel);
        }

        private void SetSelectable(bool isSelectable)
        {
            animator.SetBool("IsSelectable", isSelectable);
        }

        private void SetUpgradeable(bool isUpgradeable)
        {
            animator.SetBool("IsUpgradeable", isUpgradeable);
        }

        private void OnShowDetailedInfo(Vector3 position, ASpellDetailsDefinition details)
        {
            // A tap while the popup is visible is ignored. The popup is not moved or refilled
            // until it has hidden.
            if (!detailedInformationWidget.GetWidgetVisualier().IsVisible)
            {
                detailedInformationWidget.transform.position = position;
                var localizationService = GlobalContext.GetService<LocalizationService>();
                var header = localizationService.GetText(details.Header);
                // The message is worded for `spellLevel`, the level from the context, not the
                // spell's current level.
                detailedInformationWidget.SetData(header, details.LocalizeMessage(spellLevel), details.Icon);
                detailedInformationWidget.GetWidgetVisualier<PopupWidgetVisualizer>().HideAndAnimateShow();
            }
        }

        private void OnSpellUpgraded(SpellUpgradeResult upgradeResult)
        {
            // This compares references, so only an upgrade of this exact spell object replaces
            // this dialog with the upgrade result dialog.
            if (upgradeResult.Spell == spell)
            {
                var context = new SpellUpgradeDialogContext {UpgradeResult = upgradeResult};
                dialogController.OpenDialog<SpellUpgradeDialog>(context);
                RequestClose();
            }
        }

        private void OnPlayerProfileUpdated(PlayerProfileVO profile)
        {
            // A profile change can alter the player's currency, so only the upgrade section needs
            // to be refreshed.
            UpdateUpgrading();
        }

        private void UserActionUpgrade()
        {
            if (spell != null)
            {
                var nextSpellLevelConfig = spell.GetUpgradeCost();
                // For example, a cost of 500 with 320 owned gives 180. The buy dialog is then
                // opened for exactly the missing 180. Zero or less means the player can pay, and
                // the upgrade signal is sent instead.
                var currencyDifference = nextSpellLevelConfig.SoftCurrency -
                                         (int)GlobalContext.GetService<CurrencyService>().GetPlayerSoftCurrency();

                if (currencyDifference <= 0)
                {
                    GlobalContext.GetSignal<UpgradeSpellSignal>().Dispatch(spell);
                }
                else
                {
                    var softCurrencyDefinition =
                        GlobalContext
                            .GetService<CurrencyService>()
                            .GetCurrencyDefinition(ERewardType.SOFT_CURRENCY);

                    var context = new BuyCurrencyDialogContext(softCurrencyDefinition, currencyDifference);
                    dialogController.OpenDialog<BuyCurrencyDialog>(context);
                }
            }
        }

        private void UserActionSelect()
        {

            // The spell tree dialog is given this spell to assign before this dialog closes.
            var dialogContext = new SpellTreeDialogContext(spell.Owner.Owner);
            dialogContext.SpellToAssign = spell;
            var dialog = dialogController.GetDialog<SpellTreeDialog>(true);

            dialog.SetContext(dialogContext);
            RequestClose();
        }
    }

    public class SpellDetailsDialogContext : IDialogContext
    {
        public SpellVO Spell;
        public SpellDefinition SpellDefinition;
        public int SpellLevel;

        /// <summary>
        /// The constructor is private, so contexts can only be made through the two factories
        /// below.
        /// </summary>
        private SpellDetailsDialogContext() { }

        public static SpellDetailsDialogContext CreateFromSpellVo(SpellVO spell)
        {
            // The level is taken from the spell itself. The spell is attached after the shared
            // factory runs, so the dialog works in full mode.
            var dialogContext = CreateFromSpellDefinition(spell.SpellDefinition, spell.Level);
            dialogContext.Spell = spell;
            return dialogContext;
        }

        public static SpellDetailsDialogContext CreateFromSpellDefinition(SpellDefinition spellDefinition, int level)
        {
            // `Spell` stays null here, which puts the dialog in preview mode.
            return new SpellDetailsDialogContext
            { 
                SpellDefinition = spellDefinition,
                SpellLevel = level
            };
        }
    }
}
