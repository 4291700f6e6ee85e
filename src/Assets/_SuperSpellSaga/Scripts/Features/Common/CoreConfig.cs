/*
 * Registers the game's long-lived pieces with the binder: signal-to-command bindings, the match
 * configuration model and the shared services. The pause flow chains through these bindings:
 * ApplicationPauseChangedSignal runs GameInBackgroundCommand, whose GameFromBackgroundSignal runs
 * a ReloadGameCommand that reloads after a long absence. ReloadGameSignal has its own
 * ReloadGameCommand instance for direct reloads. Several services have Init called before they are
 * bound. The order of binding lines matters where a constructor fetches another service.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.Commands;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.Core.Signals;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Commands;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api;
using Assets._SuperSpellSaga.Scripts.Features.PollService;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Commands;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Tracking;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Persistence.api;
using UnityUtilities.Coroutines.impl;
using UnityUtilities.Persistence.impl;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellDetails.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellDetails.Commands;
using Assets._SuperSpellSaga.Scripts.Features.Social.Services;
using Assets._SuperSpellSaga.Scripts.FlareSDK;
using Assets._SuperSpellSaga.Scripts.Network;

namespace Assets._SuperSpellSaga.Scripts.Features.Common
{
    public class CoreConfig : IConfigEntry
    {
        public void Bind (IBinder binder)
        {
            // This is the parameterless reload path, separate from the background-time binding
            // further down.
            binder.SignalBinder.BindCommand (GlobalContext.GetSignal<ReloadGameSignal>(),
                                             new ReloadGameCommand());

            // bind player name
            binder.SignalBinder.BindCommand (GlobalContext.GetSignal<UpdateDefaultPlayerNameSignal>(),
                                             new UpdateDefaultPlayerNameCommand());

			// match logic
			MatchConfigurationModel matchConfigurationModel = new MatchConfigurationModel ();
			// The same instance is bound as the model and handed to ConfigureMatchCommand, so any
			// mode the command stores is what readers of IMatchConfigurationModel get.
			binder.BindModel<IMatchConfigurationModel> (matchConfigurationModel);

			binder.SignalBinder.BindCommand<IGameMode> (GlobalContext.GetSignal<ConfigureMatchSignal>(),
				new ConfigureMatchCommand (matchConfigurationModel));

            //services
            binder.BindService<CoroutineService> (new CoroutineService());
            // Its parameterless constructor seeds it from the clock; BotDefintionService draws
            // random bots from this instance.
            binder.BindService<RandomGenerator>(new RandomGenerator());
            binder.BindService<TimerService>(new TimerService());
            // Its constructor fetches TimerService through GlobalContext, so this line stays after
            // TimerService is bound.
            binder.BindService<RealtimeTimerService>(new RealtimeTimerService());
            binder.BindService<ActivityIndicatorService>(new ActivityIndicatorService ());

            TrackingService trackingService = new TrackingService();
            trackingService.Init();
            binder.BindService<TrackingService>(trackingService);

            //store
            UnityPlayerPrefsService playerPrefsService = new UnityPlayerPrefsService();
            // One object serves both the reader and the writer interface, so values are written to
            // and read from the same store.
            binder.BindService<ILocalStorageReader>(playerPrefsService);
            binder.BindService<ILocalStorageWriter>(playerPrefsService);

			// A single instance holds the last tick and its counter, so IDs made within the same
			// tick by any caller get distinct suffixes.
			binder.BindService<PlayerIdGenerator> (new PlayerIdGenerator ());
			binder.BindService<SpellCalculationService>(new SpellCalculationService());
            binder.BindService<SharingService>(new SharingService());

			// spells
			binder.SignalBinder.BindCommand (GlobalContext.GetSignal<UpgradeSpellSignal>(),
				new UpgradeSpellCommand ());

			binder.SignalBinder.BindCommand (GlobalContext.GetSignal<SetNewSpellFlagSignal>(),
				new UpdateNewSpellFlagCommand ());

            //additional AppLifecycle signals
            binder.SignalBinder.BindCommand(GlobalContext.GetSignal<ApplicationPauseChangedSignal>(),
                                             new GameInBackgroundCommand());

            // Receives the seconds dispatched by GameInBackgroundCommand and reloads only at
            // MAX_BACKGROUND_TIME or more.
            binder.SignalBinder.BindCommand(GlobalContext.GetSignal<GameFromBackgroundSignal>(),
                                           new ReloadGameCommand());

            BackendPollService backendPollService = new BackendPollService();
            backendPollService.Init();
            binder.BindService<BackendPollService>(backendPollService);

			// rewards
			binder.SignalBinder.BindCommand (GlobalContext.GetSignal<RewardsReceivedSignal>(),
				                            new RewardReceivedCommand());

            //FlareSDK
            FlareSDKService flareSDK = new FlareSDKService();
            flareSDK.Init();
            binder.BindService<FlareSDKService>(flareSDK);
        }
    }
}
