/*
 * Drives the details dialog for one map quest. It shows the quest's header, stars and hero slots,
 * lets the player assign heroes to slots, and turns clicks into start, parallel-start, speed-up or
 * collect signals. OnContextChanged passes the quest to SetQuest, which builds slot data from the
 * quest and then calls UpdateDialogState. That method picks a setup for the not-started, running
 * or finished state and then refreshes the buttons and the hero selection. The slot list widget
 * holds the current assignment, and the hero selection widget mirrors its selected slot. While the
 * dialog is open, MapSlotUpdatedSignal triggers a full refresh, and while a quest runs a repeating
 * timer updates the countdown and the skip price.
 */
using System;
using System.Collections.Generic;
using Assets.Source.Prefabed;
using Assets._SuperSpellSaga.Scripts.Features.AssetLoading;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.BuyCurrency;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Buttons;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Currencies;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Currencies.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards.Helpers;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop
{
    public class QuestDetailsDialog : ADialog
    {
        [SerializeField]
        private QuestHeroSelectionWidget heroSelectionWidget;
        [SerializeField]
        private QuestSlotListWidget slotListWidget;
        [SerializeField]
        private Animator animator;
        [SerializeField]
        private Image questIcon;
        [SerializeField]
        private Image headerBackground;
        [SerializeField]
        private QuestSupportBonusWidget supportBonusWidget;
        [SerializeField]
        private QuestAutoFillWidget autoFillWidget;

        [SerializeField]
        private LocalizedTextComponent questNameTxt;
        [SerializeField]
        private LocalizedTextComponent questTimerTxt;

        [SerializeField, PrefabLink]
        private BaseButton startButton;
        [SerializeField, PrefabLink]
        private BaseButton collectButton;
        [SerializeField, PrefabLink]
        private LabelWithCurrencyButton currencyButton;

        [SerializeField]
        private GameObject[] starContainers;

        /// <summary>
        /// Id of the area whose banner is shown. It starts at -1, so SetupHeader loads a banner on
        /// its first call for any area with a different id. Later calls reload only when the area
        /// changes.
        /// </summary>
        private int areaId = -1;
        private MapReward quest;
        /// <summary>
        /// Handle of the repeating countdown timer, used only in the running state. Null means no
        /// timer is registered, which both ClearTimer and SetupRunningState check so a timer is
        /// never removed or added twice.
        /// </summary>
        private TimerHandle timerHandle;
        private QuestSlotAutoFillGenerator autoFillGenerator;

        protected override void InitializeView()
        {
            base.InitializeView();
            // One generator is kept for the dialog's lifetime and reused by every OnAutoFill call.
            autoFillGenerator = new QuestSlotAutoFillGenerator();

            slotListWidget.OnSlotSelected += OnSlotSelected;
            heroSelectionWidget.OnHeroClicked += OnHeroSelected;

            startButton.ClickCallback += OnStartButtonClicked;
            currencyButton.ClickCallback += OnCurrencyButtonClicked;
            currencyButton.SetInteractable(true);
            // The currency button always charges hard currency. Its label and amount are set
            // later, for each state.
            currencyButton.SetCurrency(GlobalContext.GetService<CurrencyService>().GetCurrencyDefinition(ERewardType.HARD_CURRENCY));
            collectButton.ClickCallback += OnCollectButtonClicked;

            // The handler is assigned rather than added, so it replaces any earlier auto-fill
            // handler, and DestroyView does not unhook it.
            autoFillWidget.AutoFillCallback = OnAutoFill;
        }

        protected override void DestroyView()
        {
            base.DestroyView();
            slotListWidget.OnSlotSelected -= OnSlotSelected;
            heroSelectionWidget.OnHeroClicked -= OnHeroSelected;
            startButton.ClickCallback -= OnStartButtonClicked;
            currencyButton.ClickCallback -= OnCurrencyButtonClicked;
            collectButton.ClickCallback -= OnCollectButtonClicked;
            // Stops the countdown so the timer service no longer calls back into a destroyed view.
            ClearTimer();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // The listener is added on open and removed in OnClose, so map slot updates refresh
            // this dialog only while it is shown.
            GlobalContext.GetSignal<MapSlotUpdatedSignal>().AddListener(OnQuestUpdated);

            var playerProfile = GlobalContext.GetModel<IGameState>().Profile;
            heroSelectionWidget.SetHeroes(playerProfile.Characters);
            // The hero list is first narrowed to what fits the selected slot, then the selection
            // is cleared so no hero appears picked on open.
            heroSelectionWidget.UpdateSelection(slotListWidget.SelectedSlot.ManaDefinition, slotListWidget.IsMainSlotSelected, slotListWidget.GetMainHero());
            heroSelectionWidget.Deselect();
        }

        protected override void OnClose()
        {
            base.OnClose();
            heroSelectionWidget.Clear();
            ClearTimer();
            GlobalContext.GetSignal<MapSlotUpdatedSignal>().RemoveListener(OnQuestUpdated);
        }

        protected override void OnContextChanged()
        {
            var context = GetContext<QuestLogDialogContext>();
            SetQuest(context.QuestReward);
        }

        private List<QuestSlot> CreateSlotList(MapReward quest)
        {
            // Builds one QuestSlot per hero slot, and index 0 is the main slot. Assigned heroes
            // are matched by index: with three slots and one assigned hero, only slot 0 gets a
            // hero and slots 1 and 2 stay empty.
            var slotList = new List<QuestSlot>(quest.HeroSlots.Count);
            for (int i = 0; i < quest.HeroSlots.Count; i++)
            {
                QuestSlot slot = new QuestSlot(quest.HeroSlots[i], i == 0);
                if (i < quest.AssignedHeroes.Count)
                {
                    slot.AssignedHero = quest.AssignedHeroes[i];
                }
                slotList.Add(slot);
            }
            return slotList;
        }

        private void SetQuest(MapReward quest)
        {
            // The quest is stored before SetupHeader runs, because the header reads the quest
            // title through this field.
            this.quest = quest;
            SetupHeader(quest.RewardDefinition, quest.AreaDefinition);
            slotListWidget.SetSlots(CreateSlotList(quest));
            // The main slot is selected before UpdateDialogState, which reads the selected slot to
            // filter the hero list.
            slotListWidget.SelectMainSlot();

            UpdateDialogState(quest.GetState());
            // The support bonus shows only when the quest has at least one slot besides the main
            // one.
            supportBonusWidget.SetBonusVisibility(quest.HeroSlots.Count > 1);
            SetStars(quest.RewardDefinition.StarCount);
            UpdateTotalBonus();
        }

        private void SetStars(int stars)
        {
            // Only the container at index stars - 1 is active. With 3 stars, container 2 shows;
            // with 0 stars, or more stars than containers, none shows.
            var selectedIndex = stars - 1;
            for (int i = 0; i < starContainers.Length; i++)
            {
                starContainers[i].SetActive(i == selectedIndex);
            }
        }

        private void SetupHeader(RewardDefinition rewardDefinition, AreaDefinition areaDefinition)
        {
            questNameTxt.SetText(new LocalizedText(rewardDefinition.GetDescription(quest).Title));
            if ((int)areaDefinition.Id != areaId)
            {
                areaId = (int)areaDefinition.Id;
                var backgroundSprite = GlobalContext.GetService<AssetLoadingService>().LoadAsset<Sprite>(areaDefinition.BannerAssetPath);
                headerBackground.sprite = backgroundSprite;
            }

            // The icon stays hidden when the path is empty or when loading returns no sprite.
            Sprite sprite = null;

            var path = rewardDefinition.QuestDetails.QuestIconAssetPath;
            if (!string.IsNullOrEmpty(path))
            {
                sprite = GlobalContext.GetService<AssetLoadingService>().LoadAsset<Sprite>(path);
            }

            if (sprite != null)
            {
                questIcon.gameObject.SetActive(true);
                questIcon.sprite = sprite;
            }
            else
            {
                questIcon.gameObject.SetActive(false);
            }
        }

        private void UpdateDialogState(MapReward.ERewardStates state)
        {
            // Clearing first means a running quest gets a fresh timer on every refresh, and every
            // other state ends with no timer.
            ClearTimer();
            switch (state)
            {
                case MapReward.ERewardStates.NotStarted:
                    SetupStartableState();
                    break;
                case MapReward.ERewardStates.Running:
                    SetupRunningState();
                    break;
                case MapReward.ERewardStates.Finished:
                    SetupFinishedState();
                    break;
            }
            // Buttons and selection are refreshed after the state setup, because the setup toggles
            // which buttons are visible.
            UpdateButtons();
            heroSelectionWidget.UpdateSelection(slotListWidget.SelectedSlot.ManaDefinition, slotListWidget.IsMainSlotSelected, slotListWidget.GetMainHero());
        }

        private bool AreHeroesAvailable(List<Character> characters)
        {
            // Returns true when at least one unlocked hero is free, meaning it has no quest or its
            // quest is not in the running state. An empty list returns false.
            foreach (var character in characters)
            {
                if (!character.IsLocked())
                {
                    if (character.RunningQuest == null || character.RunningQuest.GetState() != MapReward.ERewardStates.Running)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void SetupStartableState()
        {
            var playerProfile = GlobalContext.GetModel<IGameState>().Profile;
            collectButton.gameObject.SetActive(false);

            if (AreHeroesAvailable(playerProfile.Characters))
            {
                //Enable hero slots and hero selection
                slotListWidget.SetInteractable(true);
                autoFillWidget.SetSupportEnabled(true);
                animator.Play("Startable");
                // While another quest is already running, starting this one costs hard currency.
                // The plain start button is therefore swapped for the priced currency button,
                // whose purchasable look compares the player's balance with the price.
                if (playerProfile.HasRunningQuest())
                {
                    startButton.gameObject.SetActive(false);
                    currencyButton.gameObject.SetActive(true);
                    var parallelPrice = quest.RewardDefinition.QuestDetails.StartParalellPrice;
                    currencyButton.SetLabel(new LocalizedText("button_startParallelQuest_questDetails"));
                    currencyButton.SetAmount(parallelPrice);
                    currencyButton.SetPurchaseable(playerProfile.HardCurrency >= parallelPrice);
                }
                else
                {
                    startButton.gameObject.SetActive(true);
                    currencyButton.gameObject.SetActive(false);
                }
            }
            else
            {
                // With no free hero, the slots and auto fill are locked, and the start and
                // currency buttons are left as they were.
                animator.Play("NotStartable");
                slotListWidget.SetInteractable(false);
                autoFillWidget.SetSupportEnabled(false);
            }
            // Before the quest starts, the timer shows the full duration rather than the time
            // left.
            questTimerTxt.SetText(new LocalizedTimer(TimeSpan.FromSeconds(quest.RewardDefinition.DurationInSeconds)));
        }

        private void SetupRunningState()
        {
            animator.Play("Running");
            slotListWidget.SetInteractable(false);
            autoFillWidget.SetSupportEnabled(false);
            startButton.gameObject.SetActive(false);
            collectButton.gameObject.SetActive(false);
            currencyButton.gameObject.SetActive(true);
            currencyButton.SetLabel(new LocalizedText("button_speedUpQuest_questDetails"));
            // This guard keeps a single timer even if the method runs twice without a ClearTimer
            // call in between.
            if (timerHandle == null)
            {
                // Each tick shows the time left and reprices the skip through UpdateButtons.
                timerHandle = GlobalContext.GetService<TimerService>().AddTimer(UpdateQuestTimer, delay: 1, repeat: true);
            }
        }

        private void SetupFinishedState()
        {
            ClearTimer();
            collectButton.gameObject.SetActive(true);
            startButton.gameObject.SetActive(false);
            currencyButton.gameObject.SetActive(false);
            slotListWidget.SetInteractable(false);
            autoFillWidget.SetSupportEnabled(false);
            animator.Play("Finished");
        }

        private void UpdateTotalBonus()
        {
            var supportBonus = slotListWidget.GetTotalSupportBonus();
            supportBonusWidget.SetBonus(supportBonus);
        }

        private void OnSlotSelected()
        {
            // Narrows the hero list to the newly selected slot and mirrors that slot: it selects
            // the hero already in it, or clears the selection if the slot is empty.
            heroSelectionWidget.UpdateSelection(slotListWidget.SelectedSlot.ManaDefinition, slotListWidget.IsMainSlotSelected, slotListWidget.GetMainHero());
            if (slotListWidget.SelectedSlot.AssignedHero != null)
            {
                heroSelectionWidget.Select(slotListWidget.SelectedSlot.AssignedHero);
            }
            else
            {
                heroSelectionWidget.Deselect();
            }
        }

        public bool IsQuestReadyToStart()
        {
            // Ready means not yet started with a hero in the main slot. Support slots may stay
            // empty.
            return quest.GetState() == MapReward.ERewardStates.NotStarted && slotListWidget.IsMainSlotFilled();
        }

        public bool IsQuestStarted()
        {
            return quest.GetState() == MapReward.ERewardStates.Running || quest.GetState() == MapReward.ERewardStates.Finished;
        }

        private void OnHeroSelected(Character hero)
        {
            // The slot widget decides whether the hero fits the selected slot, and on success the
            // hero is shown as selected. On refusal the selection is cleared only for a support
            // slot; in the main slot it is left unchanged.
            if (slotListWidget.UpdateSelectedSlot(hero))
            {
                heroSelectionWidget.Select(hero);
            }
            else if (!slotListWidget.IsMainSlotSelected)
            {
                heroSelectionWidget.Deselect();
            }
            UpdateButtons();
            UpdateTotalBonus();
        }

        /// <summary>
        /// Sets price, affordability and interactivity for the current state. When not started,
        /// both start buttons follow IsQuestReadyToStart and show the parallel price. When running,
        /// the skip price comes from the currency service and the button stays clickable even if
        /// unaffordable, so a click can open the buy dialog. Finished changes nothing here.
        /// </summary>
        private void UpdateButtons()
        {
            // The balance is cast to int before it is compared with the prices.
            var playerCurrency = (int)GlobalContext.GetService<CurrencyService>().GetPlayerHardCurrency();
            var state = quest.GetState();
            switch (state)
            {
                case MapReward.ERewardStates.NotStarted:
                    var isStartable = IsQuestReadyToStart();
                    startButton.SetInteractable(isStartable);
                    currencyButton.SetInteractable(isStartable);
                    var parallelPrice = quest.RewardDefinition.QuestDetails.StartParalellPrice;
                    currencyButton.SetPurchaseable(playerCurrency >= parallelPrice);
                    currencyButton.SetAmount((int)parallelPrice);
                    break;
                case MapReward.ERewardStates.Running:
                    var hardCurPrice = GlobalContext.GetService<CurrencyService>().GetRewardSkipPrice(quest);
                    currencyButton.SetAmount((int)hardCurPrice);
                    currencyButton.SetPurchaseable(playerCurrency >= hardCurPrice);
                    currencyButton.SetInteractable(true);
                    break;
            }
        }

        private void OnQuestUpdated(MapSlot slot)
        {
            // The changed slot is not inspected: any map slot update re-reads this dialog's own
            // quest state.
            UpdateDialogState(quest.GetState());
        }

        private void OnStartButtonClicked()
        {
            // This guard repeats the button's interactable check, so a click with an empty main
            // slot does nothing.
            if (IsQuestReadyToStart())
            {
                GlobalContext.GetSignal<StartQuestSignal>().Dispatch(quest, slotListWidget.GetAssignedHeroes());
            }
        }

        private void UpdateQuestTimer()
        {
            questTimerTxt.SetText(new LocalizedTimer(TimeSpan.FromSeconds(quest.TimeLeft)));
            UpdateButtons();
        }

        private void ClearTimer()
        {
            if (timerHandle != null)
            {
                GlobalContext.GetService<TimerService>().RemoveTimer(timerHandle);
                timerHandle = null;
            }
        }

        private void OnCurrencyButtonClicked()
        {
            // One button serves two states: parallel start before the quest runs and speed-up
            // while it runs. In any other state a click does nothing.
            switch (quest.GetState())
            {
                case MapReward.ERewardStates.NotStarted:
                    OnStartParallelQuest();
                    break;
                case MapReward.ERewardStates.Running:
                    OnSpeedUpQuest();
                    break;
            }
        }

        private void OnCollectButtonClicked()
        {
            // Collect is dispatched first, then the dialog closes and the rewards dialog opens
            // using the quest's first assigned hero.
            GlobalContext.GetSignal<CollectMapRewardSignal>().Dispatch(quest);
            RequestClose();
            ShowRewardDialog();
        }

        private void OnStartParallelQuest()
        {
            if (quest.GetState() == MapReward.ERewardStates.NotStarted)
            {
                var playerProfile = GlobalContext.GetModel<IGameState>().Profile;
                var parallelPrice = quest.RewardDefinition.QuestDetails.StartParalellPrice;
                // Starts directly when no quest is running, since no price applies then, or when
                // the player can pay. Otherwise the buy dialog asks only for the shortfall.
                if (!playerProfile.HasRunningQuest() || parallelPrice <= playerProfile.HardCurrency)
                {
                    GlobalContext.GetSignal<StartQuestSignal>().Dispatch(quest, slotListWidget.GetAssignedHeroes());
                }
                else
                {
                    ShowBuyCurrencyDialog(parallelPrice);
                }
            }
        }

        private void OnSpeedUpQuest()
        {
            if (quest.GetState() == MapReward.ERewardStates.Running)
            {
                var hardCurPrice = GlobalContext.GetService<CurrencyService>().GetRewardSkipPrice(quest);
                // Both sides are cast to int before comparing. A balance below the price opens the
                // buy dialog instead of speeding up.
                if ((int)GlobalContext.GetService<CurrencyService>().GetPlayerHardCurrency() >= (int)hardCurPrice)
                {
                    GlobalContext.GetSignal<SpeedUpQuestSignal>().Dispatch(quest, hardCurPrice);
                    // On success the dialog closes and the rewards dialog opens right away, as it
                    // does for collect.
                    RequestClose();
                    ShowRewardDialog();
                }
                else
                {
                    ShowBuyCurrencyDialog(hardCurPrice);
                }
            }
        }

        private void ShowRewardDialog()
        {
            var context = new RewardsDialogContext();
            // Requires at least one assigned hero. Index 0 matches the main slot in
            // CreateSlotList, so the main hero drives the intro.
            context.IntroSetup = new QuestIntroSetup(quest.AssignedHeroes[0]);
            GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<RewardsDialog>(context);
        }

        private void ShowBuyCurrencyDialog(int requiredHC)
        {
            var currencyService = GlobalContext.GetService<CurrencyService>();
            // The amount asked for is the price minus the current balance: a price of 50 with 30
            // held asks for 20.
            var missingAmount = requiredHC - (int)currencyService.GetPlayerHardCurrency();
            var hardCurrencyDefinition = currencyService.GetCurrencyDefinition(ERewardType.HARD_CURRENCY);
            var context = new BuyCurrencyDialogContext(hardCurrencyDefinition, missingAmount);
            dialogController.OpenDialog<BuyCurrencyDialog>(context);
        }

        private void OnAutoFill()
        {
            // Auto fill works on a slot list taken from the widget, which the generator fills from
            // the player's characters and which is then written back through SetSlots. The hero
            // selection is updated only when the selected slot now holds a hero; otherwise it is
            // left as it was.
            var characters = GlobalContext.GetModel<IGameState>().Profile.Characters;
            var slots = slotListWidget.CreateSlotList();
            autoFillGenerator.AutoFill(characters, slots);
            slotListWidget.SetSlots(slots);

            if (slotListWidget.SelectedSlot.AssignedHero != null)
            {
                heroSelectionWidget.Select(slotListWidget.SelectedSlot.AssignedHero);
            }
            UpdateButtons();
            UpdateTotalBonus();
        }
    }
}
