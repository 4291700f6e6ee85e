/*
 * Builds and runs the shop tab: on setup it reads the player's current area definition and sorts
 * that area's packages, its idle-reward and free-keys packages, and the store's in-app products
 * into per-category widgets. In-app products are added at once if the shop service already has
 * them, or once when the load signal arrives. Purchase and collect signals then drive a fixed
 * sequence: hide a bought area pack, animate the hard-currency cost down, optionally show a
 * rewards dialog, and finally fly currency particles into the currency bar. Two profile countdowns
 * feed a badge on the tab button that counts rewards ready to collect. Every listener and
 * subscription added in InitializeWidget is removed again in DestroyWidget.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.WidgetControllers;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards.Intros;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.HeroKeys;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.Meta.Shop;
using Assets._SuperSpellSaga.Scripts.UISystem.Components;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.TabViews;
using DG.Tweening;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Shop
{
    public class ShopTabPanel : LocalizedTabPanel
    {
        [SerializeField]
        private CurrencyRewardCollectAnimator currencyAnimator;

        [SerializeField]
        private CurrencyParticleAnimator keysAnimator;

        [SerializeField]
        private GameObject shopListElementPrefab;

        [SerializeField] 
        private AreaPackCategoryWidget areaPackWidget;
        
        [SerializeField]
        private ShopPackCategoryWidget runesPackCategory;

        [SerializeField]
        private ShopPackCategoryWidget hcPackCategory;

        [SerializeField]
        private ShopPackCategoryWidget scPackCategory;

        [SerializeField]
        private ShopPackCategoryWidget spellbookPackCategory;

        [SerializeField]
        private FreePackCategoryWidget freePackCategory;

        [SerializeField]
        private RectTransform areaPackTransform;

        [SerializeField]
        private RectTransform staticPackTransform;

        [SerializeField]
        private RectTransform freePackTransform;

        [SerializeField]
        private RectTransform hardCurrencyPackagesPosition;

        [SerializeField]
        private RectTransform softCurrencyPackagesPosition;

        [SerializeField]
        private ScrollRectScroller scrollRectScroller;

        [SerializeField]
        private RectTransform contentContainer;

        /// <summary>
        /// Passed to the keys particle animation in OnHeroKeysCollected; 0.5 unless set in the
        /// Inspector.
        /// </summary>
        [SerializeField]
        private float keysAttractionDelay = 0.5f;

        /// <summary>
        /// Assigned from outside; must be set before a purchase or reward arrives, since
        /// OnBoughtShopPackage, RemoveCost and Play all dereference it.
        /// </summary>
        public CurrencyBarWidgetController CurrencyBarController { get; set; }

        /// <summary>
        /// Target the hero-key particles fly toward in OnHeroKeysCollected.
        /// </summary>
        public Transform KeyAttractionPivot { get; set; }

        protected override void SetupTabBarButton(TabBarButton button)
        {
            base.SetupTabBarButton(button);
            // Sets the badge without animation so the tab opens already showing the current count.
            UpdateBadge(false);
        }

        /// <summary>
        /// Counts ready rewards from the two profile countdowns, so the badge shows 0 to 2.
        /// Example: hero keys at 0 and idle reward at 120 gives a count of 1, so the badge shows
        /// "1"; both above 0 hides it.
        /// </summary>
        public void UpdateBadge(bool animate)
        {
            PlayerProfileVO playerProfile = GlobalContext.GetModel<IGameState>().Profile;
            int countReadyRewards = 0;
            if(playerProfile.NextHeroKeysTimeLeft.Value <= 0)
            {
                countReadyRewards++;
            }
            if(playerProfile.NextIdleRewardTimeLeft.Value <= 0)
            {
                countReadyRewards++;
            }

            BadgeTabBarButton badgeTab = TabBarButton as BadgeTabBarButton;

            if(countReadyRewards > 0)
            {
                badgeTab.SetBadgeText(new Assets._SuperSpellSaga.Scripts.Features.Localization.Entities.LocalizedNumber(countReadyRewards));
                badgeTab.SetBadgeVisible(true, animate);
            }
            else
            {
                badgeTab.SetBadgeVisible(false, animate);
            }
        }

        protected override void InitializeWidget()
        {
            base.InitializeWidget();
            // Hidden before the first layout pass so its height is not reserved; AddShopPackage
            // shows it again only if the area actually has an area pack.
            areaPackWidget.gameObject.SetActive(false);
            
            UpdateLayout();
            GlobalContext.GetSignal<ReceivedBoughtShopPackageSignal>().AddListener(OnReceivedBoughtShopPackage);
            PlayerProfileVO playerProfile = GlobalContext.GetModel<IGameState>().Profile;
            Assets._SuperSpellSaga.Scripts.Meta.Definitions.AreaDefinition areaDefinition =
                GlobalContext.GetModel<Assets._SuperSpellSaga.Scripts.Features.Common.Services.GameDatabaseModel>().Datbase.
                    GetAreaDefinition(playerProfile.AreaDefinitionId.Value);

            for (int i = 0; i < areaDefinition.ShopPackages.Count; i++)
            {
                // Packages are added in definition order, so each category widget lists them in
                // that order.
                AddShopPackage(areaDefinition.ShopPackages[i]);
            }

            AddShopPackage(areaDefinition.IdleRewardPackage);
            AddShopPackage(areaDefinition.FreeHeroKeysPackage);

            ShopService shopService = GlobalContext.GetService<ShopService>();

            // An empty list is read as "not loaded yet": the handler is registered once and runs a
            // single time when the store finishes loading.
            if(shopService.AvailablePackages.Count == 0)
            {
                GlobalContext.GetSignal<LoadedIAPPackages>().AddListenerOnce(AddIAPPackages);
            }
            else
            {
                AddIAPPackages(shopService.AvailablePackages);
            }

            GlobalContext.GetSignal<ShowHardCurrencyPackages>().AddListener(OnShowHardCurrency);
            GlobalContext.GetSignal<BoughtShopPackageSignal>().AddListener(OnBoughtShopPackage);
            GlobalContext.GetSignal<Assets._SuperSpellSaga.Scripts.Meta.IdleRewardCollectedSignal>().AddListener(OnIdleRewardCollected);
            GlobalContext.GetSignal<HeroKeysCollectedSignal>().AddListener(OnHeroKeysCollected);
            // Both countdowns share one handler, which only reacts when a timer crosses from
            // positive to zero or below.
            playerProfile.NextHeroKeysTimeLeft.Subscribe(OnShopRewardTimerUpdated);
            playerProfile.NextIdleRewardTimeLeft.Subscribe(OnShopRewardTimerUpdated);
        }

        protected override void DestroyWidget()
        {
            base.DestroyWidget();
            // Also removed here in case the one-time listener never fired because the store never
            // loaded.
            GlobalContext.GetSignal<LoadedIAPPackages>().RemoveListener(AddIAPPackages);
            GlobalContext.GetSignal<ReceivedBoughtShopPackageSignal>().RemoveListener(OnReceivedBoughtShopPackage);
            GlobalContext.GetSignal<ShowHardCurrencyPackages>().RemoveListener(OnShowHardCurrency);
            GlobalContext.GetSignal<BoughtShopPackageSignal>().RemoveListener(OnBoughtShopPackage);
            GlobalContext.GetSignal<Assets._SuperSpellSaga.Scripts.Meta.IdleRewardCollectedSignal>().RemoveListener(OnIdleRewardCollected);
            GlobalContext.GetSignal<HeroKeysCollectedSignal>().RemoveListener(OnHeroKeysCollected);
            PlayerProfileVO playerProfile = GlobalContext.GetModel<IGameState>().Profile;
            playerProfile.NextHeroKeysTimeLeft.Unsubscribe(OnShopRewardTimerUpdated);
            playerProfile.NextIdleRewardTimeLeft.Unsubscribe(OnShopRewardTimerUpdated);
        }

        /// <summary>
        /// Keeps only this area's IAP definitions that also appear in the store's available list,
        /// so the area definition decides the order and the store decides availability.
        /// </summary>
        private void AddIAPPackages(System.Collections.Generic.List<IIAPPackage> packages)
        {
            PlayerProfileVO playerProfile = GlobalContext.GetModel<IGameState>().Profile;
            Assets._SuperSpellSaga.Scripts.Meta.Definitions.AreaDefinition areaDefinition =
                GlobalContext.GetModel<Assets._SuperSpellSaga.Scripts.Features.Common.Services.GameDatabaseModel>().Datbase.
                    GetAreaDefinition(playerProfile.AreaDefinitionId.Value);

            for (int i = 0; i < areaDefinition.IAPPackages.Count; i++)
            {
                InAppPurchaseDefinition package = areaDefinition.IAPPackages[i];

                if (!packages.Contains(package))
                {
                    continue;
                }

                if (package.ProductType == UnityEngine.Purchasing.ProductType.NonConsumable)
                {
                    // A non-consumable product the profile already owns (matched by its Id cast to
                    // int) is skipped so it cannot be bought twice; consumables are always listed.
                    if (playerProfile.BoughtNonConsumableProducts.Contains((int)package.Id))
                    {
                        continue;
                    }
                }

                AddShopPackage(package);
            }
        }

        private void OnShopRewardTimerUpdated(int old, int remainingTime)
        {
            // Firing only on the positive-to-zero edge animates the badge once per expiry instead
            // of on every later tick that stays at zero.
            if(old > 0 && remainingTime <= 0)
            {
                UpdateBadge(true);
            }
        }

        private void AddShopPackage(IShopPackage shopPackage)
        {
            // Routes each package by category; Free and Other packages are silently dropped, and
            // IdleReward and FreeKeys share the free-pack widget.
            switch (shopPackage.MetaInfo.Category)
            {
                case EShopPackageCategory.AreaPack:
                    areaPackWidget.gameObject.SetActive(true);
                    areaPackWidget.AddPackage(shopPackage);
                    // The area pack's height now affects where the sections below it go, so the
                    // layout is recomputed.
                    UpdateLayout();
                    break;
                case EShopPackageCategory.Free:
                    break;
                case EShopPackageCategory.HCPack:
                    hcPackCategory.AddPackage(shopPackage);
                    break;
                case EShopPackageCategory.SCPack:
                    scPackCategory.AddPackage(shopPackage);
                    break;
                case EShopPackageCategory.Runes:
                    runesPackCategory.AddPackage(shopPackage);
                    break;
                case EShopPackageCategory.Spellbooks:
                    spellbookPackCategory.AddPackage(shopPackage);
                    break;
                case EShopPackageCategory.IdleReward:
                case EShopPackageCategory.FreeKeys:
                    freePackCategory.AddPackage(shopPackage);
                    break;
                case EShopPackageCategory.Other:
                    break;
            }
        }

        /// <summary>
        /// Stacks the sections top-down with a 70-unit gap after the area and free sections, then
        /// sizes the scroll content to fit. Example: area pack height 300 and active, free height
        /// 200, static height 1000 gives free at -370, static at -640 and content height 370 + 270
        /// + 1000 = 1640.
        /// </summary>
        private void UpdateLayout()
        {
            float totalHeight = 0f;
            float offset = 0f;

            // isActiveAndEnabled is also false while this panel itself is inactive, in which case
            // the area pack takes no space.
            if (areaPackWidget.isActiveAndEnabled)
            {
                
                offset -= (areaPackWidget.RectTransform.rect.height + 70);
                totalHeight += (areaPackWidget.RectTransform.rect.height + 70);
            }            
            
            freePackTransform.localPosition = new Vector3(freePackTransform.localPosition.x,
                offset, freePackTransform.localPosition.z);
            
            offset -= (freePackTransform.rect.height + 70);
            totalHeight += (freePackTransform.rect.height + 70);
            
            staticPackTransform.localPosition = new Vector3(staticPackTransform.localPosition.x,
                offset, staticPackTransform.localPosition.z);

            // No gap after the last section, so the content ends at the static section's bottom
            // edge.
            totalHeight += (staticPackTransform.rect.height);

            contentContainer.sizeDelta = new Vector2(contentContainer.rect.width, totalHeight);
        }

        /// <summary>
        /// Collecting an idle reward resets its countdown, so the badge is refreshed before the
        /// rewards are shown.
        /// </summary>
        private void OnIdleRewardCollected(IdleRewardDefinition shopPackage, Reward reward)
        {
            UpdateBadge(true);
            PrepareCollect(shopPackage, reward);
        }

        private void OnBoughtShopPackage(IShopPackage shopPackage)
        {
            // Freezes automatic currency-bar updates when a purchase starts; Play re-enables them
            // and forces an update once the particles land, so the bar changes together with the
            // animation.
            CurrencyBarController.UpdateNotifier.DisableAutomaticUpdate(this);
        }

        private void OnReceivedBoughtShopPackage(IShopPackage shopPackage, Reward reward)
        {
            
            if (shopPackage.MetaInfo.Category == EShopPackageCategory.AreaPack)
            {
                // Hides the area pack section after it is bought and relayouts so the sections
                // below move up.
                areaPackTransform.gameObject.SetActive(false);
                UpdateLayout();
            }
            
            if(shopPackage is ShopPackageDefinition)
            {
                // Only ShopPackageDefinition packages carry a hard-currency cost to animate off
                // the bar.
                RemoveCost((shopPackage as ShopPackageDefinition).CostAsInt);
            }

            PrepareCollect(shopPackage, reward);
        }

        /// <summary>
        /// If any granted reward is neither hard nor soft currency, a rewards dialog is shown first
        /// and the currency animation waits until it closes; otherwise the animation starts at
        /// once. Example: rewards [soft currency, runes] open the dialog, [hard currency] alone
        /// plays directly, and an empty list also plays directly.
        /// </summary>
        private void PrepareCollect(IShopPackage shopPackage, Reward reward)
        {
            bool spawnsCurrencyParticles = false;
            
            foreach (IReward singleReward in reward.Rewards)
            {
                if (singleReward.RewardType != ERewardType.HARD_CURRENCY && singleReward.RewardType != ERewardType.SOFT_CURRENCY)
                {
                    spawnsCurrencyParticles = true;
                    break;
                }
            }

            if(spawnsCurrencyParticles)
            {
                RewardsDialogContext context = new RewardsDialogContext();
                context.IntroSetup = new ShopIntroSetup(shopPackage.LocaName, shopPackage.Icon);
                context.Rewards = reward;

                // Captured before the lambda so the close callback animates the package's reward
                // definition, not the granted Reward instance.
                RewardDefinition rewardDefinition = shopPackage.Reward;

                context.DialogClosedCallback = () => OnRewardsShown(rewardDefinition);

                GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<RewardsDialog>(context);
            }
            else
            {
                StartCoroutine(Play(shopPackage.Reward));
            }
        }

        private void OnRewardsShown(RewardDefinition reward)
        {
            StartCoroutine(Play(reward));
        }

        private void RemoveCost(int hcCost)
        {
            // A free package has nothing to subtract, so the bar is left untouched.
            if (hcCost == 0)
            {
                return;
            }

            CurrencyWidget currencyWidget = CurrencyBarController.Widget.GetCurrencyWidget(ERewardType.HARD_CURRENCY);
            // Animates the hard-currency display down over 1 second, e.g. a cost of 50 becomes
            // AnimateAmount(-50, 1f).
            currencyWidget.AnimateAmount(-hcCost, 1f);
        }

        /// <summary>
        /// Amounts come from the definition's first soft- and first hard-currency pairs, taking
        /// MinValue cast to int; a missing pair or a MinValue of 0 or below means no particles and
        /// 0 for that currency. Example: soft MinValue 250 and no hard pair spawns only soft
        /// particles and consumes 250 and 0.
        /// </summary>
        private IEnumerator Play(RewardDefinition reward)
        {
            RewardPair softCurrencyReward = reward.RewardList.Find(rewardPair => rewardPair.RewardType == ERewardType.SOFT_CURRENCY);
            RewardPair hardCurrencyReward = reward.RewardList.Find(rewardPair => rewardPair.RewardType == ERewardType.HARD_CURRENCY);
            bool hasSoftCurrency = softCurrencyReward != null && softCurrencyReward.MinValue > 0;
            bool hasHardCurrency = hardCurrencyReward != null && hardCurrencyReward.MinValue > 0;

            Vector3 slotPosition = new Vector3(0, 0, 0);
            // Waits until the particles have spawned at the panel's origin before moving them into
            // the bar.
            yield return this.currencyAnimator.SpawnCurrencies(slotPosition, hasSoftCurrency, hasHardCurrency);

            int softCurrency = hasSoftCurrency ? (int)softCurrencyReward.MinValue : 0;
            int hardCurrency = hasHardCurrency ? (int)hardCurrencyReward.MinValue : 0;

            yield return this.StartCoroutine(this.currencyAnimator.ConsumeCurrencies(
                CurrencyBarController.Widget,
                softCurrency,
                hardCurrency)
            );

            // Runs only after the particles are consumed, then forces one update so the bar shows
            // the final totals.
            CurrencyBarController.UpdateNotifier.EnableAutomaticUpdate(this);
            CurrencyBarController.UpdateNotifier.ForceUpdate();
        }

        /// <summary>
        /// Also runs from the Inspector's context menu to preview the key flight.
        /// </summary>
        [ContextMenu("Let keys fly")]
        private void OnHeroKeysCollected()
        {
            UpdateBadge(true);
            // Keys fly from the free-pack widget's key package position toward KeyAttractionPivot.
            StartCoroutine(this.keysAnimator.PlayAnimation(freePackCategory.GetKeyPackagePosition(), KeyAttractionPivot, keysAttractionDelay));
        }

        public void ScrollToHardCurrencyPack(float duration)
        {
            // Without a scroller assigned, scrolling requests are ignored.
            if(scrollRectScroller == null)
            {
                return;
            }

            scrollRectScroller.ScrollTo(hardCurrencyPackagesPosition, duration, Ease.Linear);
        }

        public void ScrollToSoftCurrencyPack(float duration)
        {
            if(scrollRectScroller == null)
            {
                return;
            }

            scrollRectScroller.ScrollTo(softCurrencyPackagesPosition, duration, Ease.Linear);
        }

        /// <summary>
        /// Responds to the show-hard-currency signal by scrolling to the hard-currency packages
        /// over half a second with linear easing.
        /// </summary>
        private void OnShowHardCurrency()
        {
            ScrollToHardCurrencyPack(0.5f);
        }
    }
}
