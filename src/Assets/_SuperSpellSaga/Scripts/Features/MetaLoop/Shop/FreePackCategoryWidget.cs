/*
 * Shows the two timed free packs in the shop, idle reward and free hero keys, each in its own
 * serialized slot. AddPackage routes a package to a slot by its category. It sets that slot to a
 * countdown or to collectable, using the remaining time stored in the player profile. It then
 * subscribes to that category's collected signal. Each signal handler restarts its slot's
 * countdown from the profile, and DestroyWidget unsubscribes both handlers.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Meta;
using Assets._SuperSpellSaga.Scripts.Meta.HeroKeys;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.Meta.Shop;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Shop {

    public class FreePackCategoryWidget : AWidget {
        [SerializeField]
        private TimedShopPackElement idleReward;

        [SerializeField]
        private TimedShopPackElement freeKeys;

        /// <summary>
        /// World position of the free keys slot, for callers that need to place or animate
        /// something on it.
        /// </summary>
        public Vector3 GetKeyPackagePosition() {
            return this.freeKeys.transform.position;
        }


        /// <summary>
        /// Categories other than IdleReward and FreeKeys fall through the switch, so they fill no
        /// slot and add no listener.
        /// </summary>
        public void AddPackage(IShopPackage shopPackage) {
            var playerProfile = GlobalContext.GetModel<IGameState>().Profile;
            switch (shopPackage.MetaInfo.Category) {
                case EShopPackageCategory.IdleReward:
                    this.idleReward.ShopPackage = shopPackage;
                    var idleRewardTime = playerProfile.NextIdleRewardTimeLeft;
                    // A remaining time above zero means the reward is still waiting, and that
                    // value, say 120, is passed to OnCollected to run the countdown; zero or less
                    // shows the slot as collectable.
                    if (idleRewardTime.Value > 0) {
                        this.idleReward.OnCollected(idleRewardTime.Value);
                    }
                    else {
                        this.idleReward.OnCollectable();
                    }
                    GlobalContext.GetSignal<IdleRewardCollectedSignal>().AddListener(this.OnCollectedIdleReward);
                    break;
                case EShopPackageCategory.FreeKeys:
                    this.freeKeys.ShopPackage = shopPackage;
                    var heroKeyTime = playerProfile.NextHeroKeysTimeLeft;
                    if (heroKeyTime.Value > 0) {
                        this.freeKeys.OnCollected(heroKeyTime.Value);
                    }
                    else {
                        this.freeKeys.OnCollectable();
                    }
                    GlobalContext.GetSignal<HeroKeysCollectedSignal>().AddListener(this.OnHeroKeysCollectedSignal);
                    break;
            }
        }

        /// <summary>
        /// Both listeners are removed whether or not AddPackage subscribed them, so neither signal
        /// keeps a handler of this widget.
        /// </summary>
        protected override void DestroyWidget() {
            base.DestroyWidget();
            GlobalContext.GetSignal<HeroKeysCollectedSignal>().RemoveListener(this.OnHeroKeysCollectedSignal);
            GlobalContext.GetSignal<IdleRewardCollectedSignal>().RemoveListener(this.OnCollectedIdleReward);
        }

        /// <summary>
        /// The signal arguments are not read; the countdown is taken from the profile's remaining
        /// idle reward time instead.
        /// </summary>
        private void OnCollectedIdleReward(IdleRewardDefinition shopPackage, Reward reward) {
            var playerProfile = GlobalContext.GetModel<IGameState>().Profile;
            this.idleReward.OnCollected(playerProfile.NextIdleRewardTimeLeft.Value);
        }

        private void OnHeroKeysCollectedSignal() {
            var playerProfile = GlobalContext.GetModel<IGameState>().Profile;
            this.freeKeys.OnCollected(playerProfile.NextHeroKeysTimeLeft.Value);
        }
    }
}
