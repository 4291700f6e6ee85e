/*
 * Drives the spell tree screen for one character. On each context change it binds that character's
 * spell tree to the deck, collection and character widgets. OnOpen and OnClose subscribe to
 * upgrade and new-spell signals, so these only reach the dialog while it is open. Tapping a spell
 * shows the selected-spell popup, and choosing select there enters assignment mode. In that mode
 * the next deck slot tap swaps the spell in through ReplaceSpell. An upgrade is only recorded when
 * its signal fires, and the XP animation runs once the dialog is back in the foreground. Closing
 * saves and notifies the backend only if an assignment changed the tree.
 */
using System;
using System.Collections;
using Assets.Source;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.Chat.Models;
using Assets._SuperSpellSaga.Scripts.Features.Chat.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Buttons;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Currencies.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.HeroLevelUp;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellDetails;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellDetails.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellDetails.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree.View;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.Components;
using Assets._SuperSpellSaga.Scripts.UISystem.Extensions;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using DG.Tweening;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree
{
    /// <summary>
    /// Implements SelectedSpellWidget.IEventDelegate so the selected-spell popup's info and select
    /// actions come back to the explicit OnShowInfo and OnSelect implementations below.
    /// </summary>
    public class SpellTreeDialog : ADialog, SelectedSpellWidget.IEventDelegate
    {
        /// <summary>
        /// Delays and durations that AnimateUpgrade waits on between its steps.
        /// </summary>
        [SerializeField]
        SpellUpgradeAnimationParameters animationParameters;

        [SerializeField]
        CurrencyParticleAnimator heroXPParticleAnimator;

        [SerializeField]
        Ease scrollEase;

        [SerializeField]
        SpellDeckWidget spellDeckWidget;

        [SerializeField]
        SpellAssignmentWidget assignmentWidget;

        [SerializeField]
        SpellTreeSpellCollectionWidget collectionWidget;

        [SerializeField]
        NewSpellsWidget newSpellsWidget;

        [SerializeField]
        CharacterOverviewWidget characterWidget;

        [SerializeField]
        CharacterDescriptionWidget characterDescriptionWidget;

        [SerializeField]
        SelectedSpellWidget selectedSpellWidget;

        [SerializeField]
        ScrollRectScroller scroller;

        [SerializeField]
        Image selectionUnderlay;

        [SerializeField]
        RectTransform contentLayoutGroup;

        [SerializeField]
        float scrollDuration = 0.5f;

        [SerializeField]
        BaseButton cancelAssignButton;

        [SerializeField]
        UILayouter layouter;

        [Source.Prefabed.PrefabLink]
        [SerializeField]
        CurrencyBarWidget currencyBar;

        /// <summary>
        /// Active only during assignment mode: Listen registers OnClicked, which cancels the
        /// assignment, and OnSpellOfDeckSelected stops it before attempting a swap so OnClicked no
        /// longer cancels that pending assignment.
        /// </summary>
        readonly InteractionListener interactionListener = new InteractionListener();

        /// <summary>
        /// Inspector colour of the underlay captured in InitializeView; HideSelection sets the
        /// underlay to transparent and SelectSpell tweens back to this value.
        /// </summary>
        Color selectionUnderlayColor;
        Tweener selectionUnderlayTweener;

        /// <summary>
        /// Character whose tree is shown, set in OnContextChanged from the context or, without one,
        /// from the profile's active character.
        /// </summary>
        Character character;
        /// <summary>
        /// Non-null exactly while in assignment mode, which IsInAssignmentMode reports; holds the
        /// spell waiting to be placed into a deck slot.
        /// </summary>
        SpellVO assigningSpell;
        /// <summary>
        /// Widget of the last tapped collection spell or deck slot; AnimateUpgrade prefers it as
        /// the particle origin when it shows the upgraded spell.
        /// </summary>
        SpellWidget activeSpellWidget;
        /// <summary>
        /// Pending upgrade for this character, stored by OnSpellUpgraded and consumed by
        /// AnimateUpgrade on return to the foreground; cleared when the animation ends and on
        /// close.
        /// </summary>
        SpellUpgradeResult spellUpgradeResult;

        /// <summary>
        /// Set only after a successful slot replacement; reset on open and checked on close to
        /// decide whether to save and send the tree.
        /// </summary>
        bool spellTreeChanged;


        public bool IsInAssignmentMode { get { return assigningSpell != null; } }

        public bool IsSpellActive { get { return activeSpellWidget != null; } }


        public void SetScrollable(bool isScrollable)
        {
            scroller.SetScrollable(isScrollable);
        }
        
        /// <summary>
        /// Wires widget callbacks once per view and pulls the current profile immediately so the
        /// currency bar is filled before any PlayerProfileUpdatedSignal arrives.
        /// </summary>
        protected override void InitializeView()
        {
            base.InitializeView();

            characterWidget.SetInfoCallback(ToggleCharacterInfo);

            collectionWidget.SetSpellClickCallback(OnCollectionSpellSelected);
            spellDeckWidget.SetSpellSelectedCallback(OnSpellOfDeckSelected);

            selectedSpellWidget.SetEventDelegate(this);
            // Closing the popup also clears the selection underlay through HideSelection.
            selectedSpellWidget.GetWidgetVisualier<PopupWidgetVisualizer>().OnClosePopup.AddListener(OnSelectWidgetClosed);
            selectionUnderlayColor = selectionUnderlay.color;

            cancelAssignButton.ClickCallback += LeaveAssignmentMode;

            currencyBar.SetCurrencyClickCallback(OnCurrencyClicked);

            GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().AddListener(OnPlayerProfileUpdated);
            var profile = GlobalContext.GetModel<IGameState>().Profile;
            OnPlayerProfileUpdated(profile);

            // With auto layouting off, OnContextChanged rebuilds the layout explicitly after
            // widgets receive new content.
            layouter.DisableAutoLayouting();
        }

        /// <summary>
        /// Removes the callbacks registered in InitializeView so the widgets and the global profile
        /// signal stop calling into this dialog.
        /// </summary>
        protected override void DestroyView()
        {
            base.DestroyView();

            characterWidget.SetInfoCallback(null);

            collectionWidget.SetSpellClickCallback(null);
            spellDeckWidget.SetSpellSelectedCallback(null);

            GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().RemoveListener(OnPlayerProfileUpdated);
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            GlobalContext.GetSignal<SpellUpgradedSignal>().AddListener(OnSpellUpgraded);
            GlobalContext.GetSignal<NewSpellFlagUpdatedSignal>().AddListener(OnNewSpellFlagUpdated);

            // Starts each visit with no selection and no cancel button, scrolled to the top
            // (normalized y of 1), and forces an immediate layout rebuild so the content sizes are
            // current.
            HideSelection();
            cancelAssignButton.gameObject.SetActive(false);
            scroller.ScrollToNormalizedPosition(new Vector2(0, 1), 0.05f);
            spellDeckWidget.ShowSlots(true, false);
            LayoutRebuilder.ForceRebuildLayoutImmediate(contentLayoutGroup);
            
            spellTreeChanged = false;

            // Marks the player as deck building for chat; OnClose switches the status back to
            // menu.
            GlobalContext.GetSignal<ChangeClientOnlineStatusSignal>().Dispatch(ChatModel.PlayerStatus.DECKBUILDING, null);
        }

        protected override void OnClose()
        {
            base.OnClose();

            // Drops any unfinished assignment so the dialog does not reopen in assignment mode.
            LeaveAssignmentMode();
            heroXPParticleAnimator.StopParticles();
            spellUpgradeResult = null;

            GlobalContext.GetSignal<SpellUpgradedSignal>().RemoveListener(OnSpellUpgraded);
            GlobalContext.GetSignal<NewSpellFlagUpdatedSignal>().RemoveListener(OnNewSpellFlagUpdated);

            // Saves locally and pushes the character's spell tree to the backend only when a slot
            // assignment happened during this visit.
            if (spellTreeChanged)
            {
                GlobalContext.GetSignal<SaveLocalPlayerDataSignal>().Dispatch();

                Network.Requests.SetSelectedSpellBackendRequest.SendRequest(character.Id, character.SpellTree, false);
            }

            spellDeckWidget.ShowSlots(false, true);

            GlobalContext.GetSignal<ChangeClientOnlineStatusSignal>().Dispatch(ChatModel.PlayerStatus.MENU, null);
        }

        /// <summary>
        /// A pending upgrade result is animated here, with StopAllCoroutines ensuring only one
        /// upgrade animation runs; otherwise the widgets just refresh.
        /// </summary>
        protected override void OnBecomeForeground()
        {
            base.OnBecomeForeground();

            if (spellUpgradeResult != null)
            {
                StopAllCoroutines();
                StartCoroutine(AnimateUpgrade());
            }
            else
            {
                UpdateUI();
            }
        }

        /// <summary>
        /// Scrolls to the upgraded spell and spawns hero XP particles there, flies them to the
        /// level widget and animates the XP bar. It then plays the level-up and opens
        /// HeroLevelUpDialog, or waits, and clears the pending result. Input stays locked for the
        /// whole sequence only when the upgrade causes a hero level-up.
        /// </summary>
        public IEnumerator AnimateUpgrade()
        {
            SetInteractable(false);
            characterWidget.ForceShowing(true, true);

            {// Before
                SpellWidget widget;
                // Picks the widget showing the upgraded spell: the active widget if it holds that
                // spell, else its deck slot when the spell is activated, else its collection
                // entry.
                if (activeSpellWidget != null && activeSpellWidget.Spell == spellUpgradeResult.Spell)
                {
                    widget = activeSpellWidget;
                }
                else if (spellUpgradeResult.Spell.IsActivated)
                {
                    widget = spellDeckWidget.GetSlotWidget(spellUpgradeResult.Spell).SpellWidget;
                }
                else
                {
                    widget = collectionWidget.GetSpellWidget(spellUpgradeResult.Spell).SpellWidget;
                }

                // JumpTo moves instantly, unlike the animated ScrollTo used on selection, so the
                // particles spawn at the widget's position after scrolling.
                scroller.JumpTo(widget.RectTransform);

                if (!spellUpgradeResult.HeroLevelUp)
                {
                    SetInteractable(true);
                }
                heroXPParticleAnimator.SpawnParticles(spellUpgradeResult.EarnedHeroXp, widget.transform.position);

                yield return new WaitForSeconds(animationParameters.AttractionDelay);
            }

            heroXPParticleAnimator.AttractParticles(characterWidget.LevelWidget.CurrencyTarget);
            yield return new WaitForSeconds(animationParameters.XpUpdateDelay);

            { // Level Progress
                // Example: previous XP 80 plus earned 30 gives newXp 110; the bar animates from 80
                // to 110 against RequiredHeroXp, or uses the max-level animation when the hero is
                // already at max level.
                int newXp = spellUpgradeResult.PreviousHeroXp + spellUpgradeResult.EarnedHeroXp;
                IEnumerator animator;
                if (spellUpgradeResult.Spell.Owner.Owner.IsMaxLevel)
                {
                    animator = characterWidget.LevelWidget.AnimateMaxLevelProgress(animationParameters.XpUpdateDuration, spellUpgradeResult.PreviousHeroXp, newXp);
                }
                else
                {
                    animator = characterWidget.LevelWidget.AnimateProgress(animationParameters.XpUpdateDuration, spellUpgradeResult.PreviousHeroXp, newXp,
                                                                           spellUpgradeResult.RequiredHeroXp);
                }

                // Waits for the bar animation to finish before the level-up step.
                yield return StartCoroutine(animator);
            }

            if (spellUpgradeResult.HeroLevelUp)
            { // Levelup
                yield return characterWidget.LevelWidget.AnimateLevelUp();

                var context = new HeroLevelUpDialogContext();
                // The owner of the spell's owner is the same character OnSpellUpgraded compared
                // against.
                context.Character = spellUpgradeResult.Spell.Owner.Owner;
                dialogController.OpenDialog<HeroLevelUpDialog>(context);
            }
            else
            {
                yield return new WaitForSeconds(animationParameters.PostUpdateDelay);
            }

            spellUpgradeResult = null;
            characterWidget.ForceShowing(false, false);
            SetInteractable(true);
        }

        /// <summary>
        /// Rebinds every widget to the character's spell tree whenever the context changes; a
        /// context with SpellToAssign opens straight into assignment mode for that spell.
        /// </summary>
        protected override void OnContextChanged()
        {
            base.OnContextChanged();

            var context = GetContext<SpellTreeDialogContext>();
            if (context != null)
            {
                character = context.Character;
            }
            else
            {
                character = GlobalContext.GetModel<IGameState>().Profile.ActiveCharacter;
            }

            spellDeckWidget.SetSpellTree(character.SpellTree);
            collectionWidget.SetSpellTree(character.SpellTree);
            characterWidget.SetCharacter(character);
            characterDescriptionWidget.SetCharacter(character);

            if(context != null && context.SpellToAssign != null)
            {
                EnterAssignmentMode(context.SpellToAssign);
            }

            // Needed because InitializeView disabled auto layouting.
            layouter.RebuildLayout();

            UpdateNewSpellsList();
        }

        /// <summary>
        /// Refreshes the widgets and collapses the character description instantly.
        /// </summary>
        void UpdateUI()
        {
            characterWidget.UpdateUI();
            spellDeckWidget.UpdateUI();
            collectionWidget.UpdateUI();

            characterDescriptionWidget.Hide(true);
        }

        /// <summary>
        /// Opens the description only from the fully hidden state; clicks during any other
        /// animation state are ignored, and this method never hides it.
        /// </summary>
        void ToggleCharacterInfo()
        {
            var animVisualizer = characterDescriptionWidget.GetWidgetVisualier<AnimatedWidgetVisualizer>();
            if (animVisualizer.CurrentAnimationState == AnimatedWidgetVisualizer.AnimationStates.Hidden)
            {
                animVisualizer.Show(instant: false);
            }
        }

        /// <summary>
        /// Selecting a collection spell also clears that spell's new flag.
        /// </summary>
        void OnCollectionSpellSelected(SpellVO spell)
        {
            SpellWidget widget = collectionWidget.GetSpellWidget(spell).SpellWidget;
            activeSpellWidget = widget;
            SelectSpell(widget);
            scroller.ScrollTo(widget.RectTransform, scrollDuration, scrollEase);
            GlobalContext.GetSignal<SetNewSpellFlagSignal>().Dispatch(spell, false);
        }

        /// <summary>
        /// Outside assignment mode a slot tap selects its spell and scrolls to the top; inside it,
        /// the tap tries to swap the assigning spell into that slot.
        /// </summary>
        void OnSpellOfDeckSelected(SpellVO spell)
        {
            SpellDeckSlotWidget widget = spellDeckWidget.GetSlotWidget(spell);
            activeSpellWidget = widget.SpellWidget;

            if (assigningSpell != null)
            { // We want to assign a not assigned spell
                interactionListener.StopListening();

                // The slot's current spell is the one swapped out.
                SpellVO replacedSpell = spell;

                // If the tree rejects the swap, assignment mode ends and the slot and collection
                // stay unchanged.
                if ((bool)character.SpellTree.ReplaceSpell(replacedSpell, assigningSpell))
                {
                    // The tree already holds the swap at this point; OnAssigningCompleted brings
                    // the widgets in line once the assignment animation reaches the slot.
                    assignmentWidget.AssignToSlot(widget.transform.position, () => OnAssigningCompleted(widget));
                    spellTreeChanged = true;
                }
                else
                { 
                    LeaveAssignmentMode();
                }
            }
            else // Default Slot Selection
            {
                SelectSpell(widget.SpellWidget);
                scroller.ScrollToNormalizedPosition(new Vector2(0, 1), scrollDuration, false, scrollEase);
            }
        }

        /// <summary>
        /// Order matters: the collection is updated while slotWidget.Spell still holds the replaced
        /// spell, then the slot takes the new spell, and only then does LeaveAssignmentMode clear
        /// assigningSpell.
        /// </summary>
        void OnAssigningCompleted(SpellDeckSlotWidget slotWidget)
        {
            collectionWidget.UpdateSpells(assigningSpell, slotWidget.Spell);
            slotWidget.SetSpell(assigningSpell);
            LeaveAssignmentMode();
        }

        /// <summary>
        /// Upgrades of other characters' spells are ignored; for this character the widgets refresh
        /// now and the animation waits for OnBecomeForeground.
        /// </summary>
        void OnSpellUpgraded(SpellUpgradeResult upgradeResult)
        {
            if (upgradeResult.Spell.Owner.Owner == character)
            {
                spellUpgradeResult = upgradeResult; 
                spellDeckWidget.UpdateSlots(upgradeResult.Spell);
                collectionWidget.UpdateSpells(upgradeResult.Spell);
            }
        }

        /// <summary>
        /// A newly flagged spell rebuilds the whole list, while an unflagged one is removed
        /// individually.
        /// </summary>
        void OnNewSpellFlagUpdated(SpellVO spell, bool isNew)
        {
            if (spell.Owner.Owner == character)
            {
                if (isNew)
                {
                    UpdateNewSpellsList();
                }
                else if (newSpellsWidget != null)
                {
                    newSpellsWidget.RemoveNewSpell(spell);
                }
            }
        }

        /// <summary>
        /// Collects, in SpellList order, every spell of the tree that the spell database service
        /// reports as new.
        /// </summary>
        void UpdateNewSpellsList()
        {
            var spells = new System.Collections.Generic.List<SpellVO>();
            foreach (var it in character.SpellTree.SpellList)
            {
                if (GlobalContext.GetService<SpellDatabaseService>().IsNewSpell(it))
                    spells.Add(it);
            }

            if (newSpellsWidget != null)
            {
                newSpellsWidget.SetNewSpells(spells, collectionWidget);
            }
        }

        /// <summary>
        /// Places the popup over the given widget and fades the underlay back to its stored colour,
        /// killing any running fade first so two tweens do not fight; a null widget does nothing.
        /// </summary>
        void SelectSpell(SpellWidget spellWidget)
        {
            if (spellWidget != null)
            {
                selectedSpellWidget.SetSpell(spellWidget.Spell);
                selectedSpellWidget.transform.position = spellWidget.transform.position;
                selectedSpellWidget.Show(false);
                
                if (selectionUnderlayTweener != null)
                    selectionUnderlayTweener.Kill();
                selectionUnderlayTweener = selectionUnderlay.DOColor(selectionUnderlayColor, scrollDuration);
            }
        }

        /// <summary>
        /// The fade is killed first because a running tween would otherwise overwrite the
        /// transparent colour set here.
        /// </summary>
        void HideSelection()
        {
            if (selectionUnderlayTweener != null)
            {
                selectionUnderlayTweener.Kill();
                selectionUnderlayTweener = null;
            }
            selectionUnderlay.color = new Color(0, 0, 0, 0);
            selectedSpellWidget.Hide(true);
        }

        /// <summary>
        /// Highlights deck slots of the spell's category, jumps to the top, and starts listening so
        /// OnClicked can cancel the assignment.
        /// </summary>
        void EnterAssignmentMode(SpellVO spell)
        {
            assigningSpell = spell;
            cancelAssignButton.gameObject.SetActive(true);
            spellDeckWidget.HighlightSlots(spell.SpellDefinition.Category);
            scroller.JumpTo(new Vector2(0, 1));

            assignmentWidget.StartAssigning(spell);
            interactionListener.Listen(OnClicked);
        }

        /// <summary>
        /// Undoes all assignment state from EnterAssignmentMode; called on cancel, close, rejected
        /// replacement and completed assignment.
        /// </summary>
        void LeaveAssignmentMode()
        {
            assigningSpell = null;
            spellDeckWidget.ClearHighlight();
            assignmentWidget.EndAssigning();
            cancelAssignButton.gameObject.SetActive(false);
            interactionListener.StopListening();
        }

        void OnSelectWidgetClosed()
        {
            HideSelection();
        }

        void OnClicked()
        {
            interactionListener.StopListening();
            LeaveAssignmentMode();
        }

        /// <summary>
        /// Opens the details dialog for the popup's spell through the global signal and hides the
        /// popup instantly.
        /// </summary>
        void SelectedSpellWidget.IEventDelegate.OnShowInfo()
        {
            var context = SpellDetailsDialogContext.CreateFromSpellVo(selectedSpellWidget.Spell);
            GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<SpellDetailsDialog>(context);
            selectedSpellWidget.Hide(true);
        }

        void SelectedSpellWidget.IEventDelegate.OnSelect()
        {
            EnterAssignmentMode(selectedSpellWidget.Spell);
        }

        /// <summary>
        /// Closes every dialog in front of MainDialog, passing a context that asks it to show the
        /// shop for the clicked currency.
        /// </summary>
        void OnCurrencyClicked(CurrencyDefinition currency)
        {
            dialogController.CloseDialogsInFront(typeof(MainDialog), true, new ShowShopMainDialogContext { CurrencyToShow = currency});
        }

        void OnPlayerProfileUpdated(Features.SpellSystem.EffectSystem.VOs.PlayerProfileVO profile)
        {
            // Profile amounts are cast to int for the currency bar.
            currencyBar.SetAmount(Meta.Definitions.ERewardType.SOFT_CURRENCY, (int)profile.SoftCurrency);
            currencyBar.SetAmount(Meta.Definitions.ERewardType.HARD_CURRENCY, (int)profile.HardCurrency);
        }

        public void SetSelecteSpellAutoCloseEnabled(bool isEnabled)
        {
            selectedSpellWidget.SetOutsideClickCloseEnabled(isEnabled);
        }

        /// <summary>
        /// Serializable so the values can be tuned in the inspector; the three delays are seconds
        /// for WaitForSeconds, and XpUpdateDuration goes to the level widget's bar animation.
        /// </summary>
        [Serializable]
        class SpellUpgradeAnimationParameters
        {
            public float AttractionDelay = 0.5f;
            public float XpUpdateDelay = 0.2f;
            public float XpUpdateDuration = 0.5f;
            public float PostUpdateDelay = 0.5f;
        }
    }
}
