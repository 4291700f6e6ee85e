/*
 * Routes analytics events from game signals and player-profile changes to registered trackers.
 * Init creates the tracker and event maps, binds each signal-driven event object once, and listens
 * for profile updates; it must run before PostPlayerLoaded, RegisterTrackingService and
 * SendTrackingData, which read the maps it creates. PostPlayerLoaded binds a fresh set of
 * value-change events to the current profile, keeping them in observableTrackingEvents so they can
 * be unbound when another profile arrives. RegisterTrackingService files trackers under an event
 * name, and SendTrackingData delivers each event to the trackers filed under its TrackingName.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Tracking.TrackingEvents;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Signals;
using Assets._SuperSpellSaga.Scripts.Meta;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.HeroKeys;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.Meta.Shop;
using Assets._SuperSpellSaga.Scripts.Meta.WinCountReward.Signals;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.api;
using Galbezo.Scripts.Logger;
using System.Collections.Generic;
using UnityEngine.Purchasing;

namespace Assets._SuperSpellSaga.Scripts.Features.Tracking
{
    public class TrackingService : IService, System.IDisposable
    {
        /// <summary>
        /// Used only to log exceptions thrown by trackers in SendTrackingData.
        /// </summary>
        private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(TrackingService));

        /// <summary>
        /// Keys are event names compared with the default case-sensitive string comparer, e.g.
        /// "MatchWon"; each list holds trackers in registration order.
        /// </summary>
        private Dictionary<string, List<ITrackingService>> trackerMap;

        /// <summary>
        /// Profile whose observables are bound right now; null until the first non-null profile
        /// arrives.
        /// </summary>
        private PlayerProfileVO currentPlayerProfile;

        /// <summary>
        /// Holds one instance per event type so the very objects and delegates bound to a profile
        /// can be found again for Unbind and -=; a new instance would not match the one subscribed.
        /// </summary>
        private Dictionary<System.Type, ABaseTrackingEvent> observableTrackingEvents;

        /// <summary>
        /// Calling Init again replaces both maps, so registrations made before are lost.
        /// </summary>
        public void Init()
        {
            trackerMap = new Dictionary<string, List<ITrackingService>>();
            observableTrackingEvents = new Dictionary<System.Type, ABaseTrackingEvent>();

            // Profile updates reach PostPlayerLoaded through this listener; Dispose removes it.
            GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().AddListener(PostPlayerLoaded);

            //bindings
            TrackingEventBinder.Bind(GlobalContext.GetSignal<StartTutorialMatchSignal>(), new TutorialLevelStartTrackingEvent());
            TrackingEventBinder.Bind(GlobalContext.GetSignal<FinishTutorialMatchSignal>(), new TutorialLevelFinishTrackingEvent());

            // Each Bind pairs a global signal with a new event object; these objects are not
            // stored, unlike the profile events below.
            TrackingEventBinder.Bind(GlobalContext.GetSignal<MatchFinishedSignal>(), new MatchFinishedTrackingEvent());
            TrackingEventBinder.Bind(GlobalContext.GetSignal<MatchWonSignal>(), new MatchWonTrackingEvent());
            TrackingEventBinder.Bind(GlobalContext.GetSignal<ReceivedBoughtShopPackageSignal>(), new BoughtShopPackageTrackingEvent());
            TrackingEventBinder.Bind(GlobalContext.GetSignal<IAPSignal>(), new PurchasedInAppTrackingEvent());
            TrackingEventBinder.Bind(GlobalContext.GetSignal<IAPVerifiedSignal>(), new PurchasedInAppVerifiedTrackingEvent());
            TrackingEventBinder.Bind(GlobalContext.GetSignal<WinCountRewardCollectedSignal>(), new DWCRCollectedTrackingEvent());
            TrackingEventBinder.Bind(GlobalContext.GetSignal<IdleRewardCollectedSignal>(), new IdleRewardCollectedTrackingEvent());
            TrackingEventBinder.Bind(GlobalContext.GetSignal<HeroKeysCollectedSignal>(), new KeysCollectedTrackingEvent());
            TrackingEventBinder.Bind(GlobalContext.GetSignal<QuestStartedSignal>(), new QuestStartedTrackingEvent());
            TrackingEventBinder.Bind(GlobalContext.GetSignal<MapSlotRewardCollectedSignal>(), new MapRewardCollectedTrackingEvent());
            TrackingEventBinder.Bind(GlobalContext.GetSignal<SpellUpgradeFinishedSignal>(), new SpellUpgradeTrackingEvent());
        }

        /// <summary>
        /// A null profile is ignored, and the same profile again returns early so its observables
        /// are not bound twice.
        /// </summary>
        public void PostPlayerLoaded(PlayerProfileVO playerProfile)
        {
            if (playerProfile == null)
            {
                return;
            }
            
            //if already subscribed
            if (playerProfile == currentPlayerProfile)
            {
                return;
            }

            //if already subscribed to other player then unsubscribe
            if (currentPlayerProfile != null)
            {
                // Each indexer lookup assumes all six types were stored by the previous call; a
                // missing key would throw KeyNotFoundException, and the as casts yield the same
                // objects that were bound.
                TrackingEventBinder.Unbind(currentPlayerProfile.StageDefinitionId, observableTrackingEvents[typeof(StageChangedTrackingEvent)] as StageChangedTrackingEvent);
                TrackingEventBinder.Unbind(currentPlayerProfile.AreaDefinitionId, observableTrackingEvents[typeof(AreaChangedTrackingEvent)] as AreaChangedTrackingEvent);
                TrackingEventBinder.Unbind(currentPlayerProfile.TutorialProgress, observableTrackingEvents[typeof(TutorialProgressChangedTrackingEvent)] as TutorialProgressChangedTrackingEvent);
                HeroRunesChangedTrackingEvent oldHeroRunesChangedTrackingEvent = observableTrackingEvents[typeof(HeroRunesChangedTrackingEvent)] as HeroRunesChangedTrackingEvent;
                // Unbinding walks the old profile's current Characters, matching the per-character
                // binding done below.
                foreach (var character in currentPlayerProfile.Characters)
                {
                    TrackingEventBinder.Unbind(character.Runes, oldHeroRunesChangedTrackingEvent);
                }
                // The removal matches because a delegate built from the same instance's
                // EventReceived compares equal to the one added.
                currentPlayerProfile.OnSoftCurrencyChanged -=  (observableTrackingEvents[typeof(SoftCurrencyTrackingEvent)] as SoftCurrencyTrackingEvent).EventReceived;
                currentPlayerProfile.OnHardCurrencyChanged -=  (observableTrackingEvents[typeof(HardCurrencyTrackingEvent)] as HardCurrencyTrackingEvent).EventReceived;

                // Clearing is required before the Add calls below, which would throw
                // ArgumentException on a type key already present.
                observableTrackingEvents.Clear();
            }

            StageChangedTrackingEvent stageChangedTrackingEvent = new StageChangedTrackingEvent();
            observableTrackingEvents.Add(typeof(StageChangedTrackingEvent), stageChangedTrackingEvent);
            TrackingEventBinder.Bind(playerProfile.StageDefinitionId, stageChangedTrackingEvent);

            AreaChangedTrackingEvent areaChangedTrackingEvent = new AreaChangedTrackingEvent();
            observableTrackingEvents.Add(typeof(AreaChangedTrackingEvent), areaChangedTrackingEvent);
            TrackingEventBinder.Bind(playerProfile.AreaDefinitionId, areaChangedTrackingEvent);

            TutorialProgressChangedTrackingEvent tutorialProgressChangedTrackingEvent = new TutorialProgressChangedTrackingEvent();
            observableTrackingEvents.Add(typeof(TutorialProgressChangedTrackingEvent), tutorialProgressChangedTrackingEvent);
            TrackingEventBinder.Bind(playerProfile.TutorialProgress, tutorialProgressChangedTrackingEvent);

            HeroRunesChangedTrackingEvent heroRunesChangedTrackingEvent = new HeroRunesChangedTrackingEvent();
            observableTrackingEvents.Add(typeof(HeroRunesChangedTrackingEvent), heroRunesChangedTrackingEvent);
            // One shared HeroRunesChangedTrackingEvent is bound to each character's Runes; with no
            // characters it binds nothing, yet stays stored so a later unbind lookup still finds
            // it.
            foreach (var character in playerProfile.Characters)
            {
                TrackingEventBinder.Bind(character.Runes, heroRunesChangedTrackingEvent);
            }

            SoftCurrencyTrackingEvent softCurrencyTrackingEvent = new SoftCurrencyTrackingEvent();
            observableTrackingEvents.Add(typeof(SoftCurrencyTrackingEvent), softCurrencyTrackingEvent);
            // Currency changes come through profile C# events rather than TrackingEventBinder, so
            // they are subscribed and removed with += and -=.
            playerProfile.OnSoftCurrencyChanged += softCurrencyTrackingEvent.EventReceived;

            HardCurrencyTrackingEvent hardCurrencyTrackingEvent = new HardCurrencyTrackingEvent();
            observableTrackingEvents.Add(typeof(HardCurrencyTrackingEvent), hardCurrencyTrackingEvent);
            playerProfile.OnHardCurrencyChanged += hardCurrencyTrackingEvent.EventReceived;

            // Set last so a repeated call with this profile hits the early return above.
            currentPlayerProfile = playerProfile;
        }

        public void Dispose()
        {
            // Only the profile listener is removed; bindings to the current profile and registered
            // trackers stay as they are.
            GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().RemoveListener(PostPlayerLoaded);
        }

        /// <summary>
        /// The list is created on first use; no duplicate check is made, so a tracker registered
        /// twice for one name receives each event twice.
        /// </summary>
        public void RegisterTrackingService(string trackingEvent, ITrackingService tracker)
        {
            List<ITrackingService> trackers = null;
            if(!trackerMap.TryGetValue(trackingEvent,out trackers))
            {
                trackers = new List<ITrackingService>();
                trackerMap.Add(trackingEvent, trackers);
            }

            trackers.Add(tracker);
        }
        
        public void SendTrackingData(TrackingData trackingData)
        {
            List<ITrackingService> trackers = null;
            // Names with no registered tracker are dropped silently; a null TrackingName makes
            // TryGetValue throw ArgumentNullException.
            if (!trackerMap.TryGetValue(trackingData.TrackingName, out trackers))
            {
                return;
            }

            foreach (var tracker in trackers)
            {
                // Each tracker runs in its own try block, so one failing tracker is logged and the
                // rest still receive the event.
                try
                {
                    tracker.SendTrackingData(trackingData);
                }
                catch (System.Exception E)
                {
                    LOGGER.LogError("Exception in a tracker: {0}\n{1}", E.Message, E.StackTrace);
                }
            } 
        }
    }
}
