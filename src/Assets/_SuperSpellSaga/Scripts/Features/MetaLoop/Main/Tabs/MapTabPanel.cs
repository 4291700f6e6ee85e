/*
 * Shows the active hero, its level, the current area and its stage map, and passes user actions on
 * the panel to an IController set from outside; until SetController is called those actions do
 * nothing. While initialized, the panel listens to global map-slot and win-count-reward signals
 * and to two profile values, and these recompute the tab bar badge from the player profile (the
 * timer only once it reaches zero or below). InitializeWidget and DestroyWidget work as a pair:
 * listeners added in one are removed in the other using the same method references.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Services;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.WidgetControllers;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.AreaBoss;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.WinCountReward;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.Meta.WinCountReward.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.TabViews;
using GameUtilities.Communication.Registries;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityUtilities.Extensions;
using Assets.Source.Prefabed;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs
{
    public class MapTabPanel : LocalizedTabPanel
    {
        [SerializeField] HeroAnchor heroAnchor;
        [SerializeField] LocalizedTextComponent nameTxt;
        [SerializeField] LocalizedTextComponent levelTxt;
        [SerializeField] LocalizedTextComponent areaNameTxt;
        [SerializeField] LocalizedTextComponent areaNumberTxt;
        [SerializeField] TapableCharacterWidget tapableCharacter;
        [SerializeField] AreaMapWidget areaMapWidget;
        [PrefabLink, SerializeField] AreaBossWidget areaBossWidget;
        [PrefabLink, SerializeField] WinCountRewardWidget winCountWidget;

        /// <summary>
        /// A value of -1 means no hero has been set yet. SetCharacter rebuilds the hero only when
        /// the character id, cast to int, differs from this value.
        /// </summary>
        int activeCharacterId = -1;
        /// <summary>
        /// Receives forwarded user actions. It is null until SetController is called, so every
        /// forwarding method checks for null first.
        /// </summary>
        IController controller;
        
        [SerializeField] AAudioProvider fightButtonAudio;
        [SerializeField] AAudioProvider openFightDialogButtonAudio;
        [SerializeField] AudioControllerComponent_Button fightButtonAudioComponent;

        public AreaBossWidget AreaBossWidget => areaBossWidget;
        public AreaMapWidget AreaMapWidget => areaMapWidget;
        public WinCountRewardWidget WinCountWidget => winCountWidget;
        public IInteractionController InteractionController { get; set; }
        public CurrencyBarWidgetController CurrencyBarController { get; set; }
        public RectTransform OverlayContainer { get; set; }

        protected override void InitializeWidget() {
            base.InitializeWidget();

            areaMapWidget.SetSlotClickCallback(OnMapSlotClicked);
            areaMapWidget.BossClickCallback = OnBossClicked;

            // The boss widget starts hidden. This class never reactivates it; other code can reach
            // it only through the AreaBossWidget property.
            areaBossWidget.gameObject.SetActive(false);

            // These listeners are attached to global signals and profile values, so they stay
            // alive after the widget is gone unless DestroyWidget removes them.
            GlobalContext.GetSignal<MapSlotUpdatedSignal>().AddListener(OnMapSlotUpdated);
            GlobalContext.GetSignal<WinCountRewardCollectedSignal>().AddListener(OnWinCountRewardCollected);
            
            PlayerProfileVO profile = GlobalContext.GetModel<IGameState>().Profile;
            profile.WinCountRewardTimePassed.Subscribe(OnWinCountRewardTimeUpdated);
            profile.WinCountRewardVictoryCount.Subscribe(OnWinCountRewardCountUpdated);
        }

        protected override void DestroyWidget() {
            base.DestroyWidget();

            GlobalContext.GetSignal<MapSlotUpdatedSignal>().RemoveListener(OnMapSlotUpdated);
            GlobalContext.GetSignal<WinCountRewardCollectedSignal>().RemoveListener(OnWinCountRewardCollected);
            
            PlayerProfileVO profile = GlobalContext.GetModel<IGameState>().Profile;
            profile.WinCountRewardTimePassed.Unsubscribe(OnWinCountRewardTimeUpdated);
            profile.WinCountRewardVictoryCount.Unsubscribe(OnWinCountRewardCountUpdated);
        }

        protected override void SetupTabBarButton(TabBarButton button) {
            base.SetupTabBarButton(button);
            // UpdateBadge runs here because it reads TabBarButton, which exists only once the
            // button has been set up.
            UpdateBadge();
        }

        /// <summary>
        /// Counts one for a collectable win-count reward, plus one for each map slot whose active
        /// reward is a finished quest reward. For example, a collectable reward and two such slots
        /// show a badge of 3. A count of zero hides the badge.
        /// </summary>
        private void UpdateBadge() {
            int badgeCount = 0;
            PlayerProfileVO profile = GlobalContext.GetModel<IGameState>().Profile;
            
            EWinCountRewardStates winCountRewardState = WinCountRewardHelper.GetState(
                profile.WinCountRewardTimePassed.Value, 
                profile.WinCountRewardVictoryCount.Value);
            if (winCountRewardState == EWinCountRewardStates.Collectable) {
                ++badgeCount;
            }

            foreach (MapSlot mapSlot in profile.MapSlots) {
                // Only quest-conditioned rewards count. A finished reward with any other condition
                // type is skipped.
                if (mapSlot.HasActiveMapReward() && 
                    mapSlot.ActiveMapReward.RewardDefinition.ConditionType == EConditionType.QUEST &&
                    mapSlot.ActiveMapReward.GetState() == MapReward.ERewardStates.Finished) {
                    ++badgeCount;
                }
            }
            
            // This direct cast requires TabBarButton to be a BadgeTabBarButton; any other button
            // type throws InvalidCastException here.
            BadgeTabBarButton badgeTabBarButton = (BadgeTabBarButton) TabBarButton;
            if (badgeCount > 0) {
                badgeTabBarButton.SetBadgeText(new LocalizedNumber(badgeCount));
                badgeTabBarButton.SetBadgeVisible(true, true);
            }
            else {
                badgeTabBarButton.SetBadgeVisible(false, false);
            }
        }
        
        protected override void OnBecomeVisible() {
            base.OnBecomeVisible();
            // Each time the tab becomes visible, the map is scrolled back to the active stage with
            // an argument of 0f.
            areaMapWidget.ScrollToActiveStage(0f);
        }

        protected override void OnBecomeFocused() {
            base.OnBecomeFocused();
            if (controller != null) {
                controller.OnTabFocused();
            }

        }

        public void SetInteractable(bool isInteractable) {
            // Setting CanvasGroup.interactable also switches input for every child widget under
            // the panel.
            CanvasGroup canvasGroup = this.RequireComponent<CanvasGroup>();
            canvasGroup.interactable = isInteractable;
        }

        public void SetCharacter(Character character) {
            // The hero model and name are rebuilt only when the character changes. The level text
            // below is refreshed on every call, so going from the same hero at level 4 to level 5
            // only updates the level text.
            if ((int) character.CharacterDefinition.Id != activeCharacterId) {
                activeCharacterId = (int) character.CharacterDefinition.Id;
                
                CharacterDefinition def = character.CharacterDefinition;
                // Each hero change instantiates a new copy of the spine prefab, which is shared by
                // the anchor and the tappable widget.
                UISpineCharacter uiSpineCharacter =
                    Instantiate(def.UiSpinePrefab);
                heroAnchor.SetHero(uiSpineCharacter, -1f);
                tapableCharacter.SetCharacter(uiSpineCharacter);
                nameTxt.SetText(new LocalizedText(def.Details.CharacterName));
            }

            // Reuses the localization key already set on the component and passes the level as its
            // argument.
            levelTxt.SetText(new LocalizedText(levelTxt.Key, character.Level));
        }

        public void SetController(IController controller) {
            this.controller = controller;
        }

        public void UserActionPlay() {
            if (controller != null) {
                controller.OnPlayClicked();
            }
        }

        public void UserActionPlayerProfile() {
            if (controller != null) {
                controller.OnPlayerProfileClicked();
            }
        }

        public void UserActionOptions() {
            if (controller != null) {
                controller.OnOptionsClicked();
            }
        }

        public void SetArea(AreaDefinition areaDefinition, int stageId, int stagePoints) {
            MapProgressService mapProgressService = GlobalContext.GetService<MapProgressService>();
            // The area number comes from the progress service, not from areaDefinition, so both
            // must describe the same area for the texts to agree.
            int areaNumber = mapProgressService.GetCurrentAreaNumber();
            areaNumberTxt.SetText(new LocalizedText(areaNumberTxt.Key, areaNumber));

            areaNameTxt.SetText(new LocalizedText(areaDefinition.AreaName));
            areaMapWidget.SetArea(areaDefinition, stageId, stagePoints);
            
            PlayerProfileVO profile = GlobalContext.GetModel<IGameState>().Profile;
            // When the profile is not ready for the area boss fight, the fight button plays
            // fightButtonAudio. When it is ready, the button plays the dialog-opening sound
            // instead.
            if (!profile.IsReadyForAreaBossFight()) {
                fightButtonAudioComponent.AudioProviderAny = fightButtonAudio;
            }
            else {
                fightButtonAudioComponent.AudioProviderAny = openFightDialogButtonAudio;
            }
        }

        private void OnMapSlotClicked(MapSlot mapSlot) {
            if (controller != null) {
                controller.OnMapSlotClicked(mapSlot);
            }
        }

        private void OnBossClicked() {
            if (controller != null) {
                controller.OnBossClicked();
            }
        }

        private void OnMapSlotUpdated(MapSlot mapSlot) {
            UpdateBadge();
        }

        /// <summary>
        /// Changes above zero are ignored, so a running timer does not recompute the badge on every
        /// tick. For example, 30 to 29 is skipped, while 1 to 0 triggers a recompute.
        /// </summary>
        private void OnWinCountRewardTimeUpdated(int oldValue, int newValue) {
            if (newValue <= 0) {
                UpdateBadge();
            }
        }

        /// <summary>
        /// Any change to the victory count can move the reward into or out of the collectable
        /// state, so every change recomputes the badge.
        /// </summary>
        private void OnWinCountRewardCountUpdated(int oldValue, int newValue) {
            UpdateBadge();
        }

        private void OnWinCountRewardCollected(Reward reward) {
            UpdateBadge();
        }

        public void SetScrollable(bool isScrollable) {
            areaMapWidget.SetScrollable(isScrollable);
        }

        /// <summary>
        /// Implemented by whoever drives this panel. It receives focus, button and map clicks, and
        /// each call is skipped while no controller is set.
        /// </summary>
        public interface IController {
            void OnTabFocused();
            void OnPlayClicked();
            void OnOptionsClicked();
            void OnPlayerProfileClicked();
            void OnBossClicked();
            void OnMapSlotClicked(MapSlot mapSlot);
        }
    }
}
