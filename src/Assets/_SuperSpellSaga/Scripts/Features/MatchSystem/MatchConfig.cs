/*
 * Builds the match feature's object graph once: it creates the models, binds them and the services
 * to the binder, and attaches commands to signals taken from GlobalContext. A single
 * MatchStateModel instance is passed to the setup, phase, start, sync and timeout commands and to
 * the turn and tick services, so they all read and write the same match state. The player,
 * randomize and pause models are likewise shared with the commands that change them. Turn-start
 * logic is attached to the turn phase model rather than to a signal, and ExecuteTurnPhaseCommand
 * is what reaches that model.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Commands;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Models.impl;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Services;
using FullSerializer;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Models.impl;
using GameUtilities.Communication.Registries.api;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem
{
	public class MatchConfig : IConfigEntry
	{
		public void Bind(IBinder binder)
		{
			binder.BindService(new MatchLogger());

			// The same PlayerModel is bound as IPlayerModel and handed to PlayerService and to
			// SetupMatchCommand, so all three see one player state.
			var playerModel = new PlayerModel();
			binder.BindModel<IPlayerModel>(playerModel);
			var playerService = new PlayerService(playerModel);
			binder.BindService(playerService);

			var matchStateModel = new MatchStateModel();
			binder.BindModel<IMatchStateModel>(matchStateModel);

			var randomizeModel = new MatchArena.Models.MatchRandomizeModel();
			binder.BindModel<MatchArena.Models.IMatchRandomizeModel>(randomizeModel);

			var turnPhaseModel = new TurnPhaseModel();
			binder.BindModel<ITurnPhaseModel>(turnPhaseModel);

			var matchPauseModel = new MatchPauseModel();
			binder.BindModel<IMatchPauseModel>(matchPauseModel);

			var signalRegistry = GlobalContext.Signals;

			// SetupMatchSignal gets two commands, one filling match and player state and one
			// setting up the shared randomize model.
			binder.SignalBinder.BindCommand(signalRegistry.Get<SetupMatchSignal>(), new SetupMatchCommand(playerModel, matchStateModel));
			binder.SignalBinder.BindCommand(signalRegistry.Get<SetupMatchSignal>(), new Assets._SuperSpellSaga.Scripts.Features.MatchArena.Commands.SetupMatchRandomizersCommand(randomizeModel));
			binder.SignalBinder.BindCommand(signalRegistry.Get<SetMatchPhaseSignal>(), new SetMatchPhaseCommand(matchStateModel));

			// StartTurnCommand runs whenever the TurnStart phase is executed through the turn
			// phase model.
			turnPhaseModel.RegisterCommand(ETurnPhases.TurnStart, new StartTurnCommand(matchStateModel));
			// StartMatchSignal also has a second command bound further down.
			binder.SignalBinder.BindCommand(signalRegistry.Get<StartMatchSignal>(), new StartMatchCommand(matchStateModel));
			binder.SignalBinder.BindCommand(signalRegistry.Get<RestartMatchSignal>(), new RestartMatchCommand());
			binder.SignalBinder.BindCommand(signalRegistry.Get<StartFollowUpMatchSignal>(), new StartFollowUpMatchCommand());
			binder.SignalBinder.BindCommand(signalRegistry.Get<UpdateMatchStateSynchronizationSignal>(), new UpdateMatchStateSynchronizationCommand(matchStateModel));

			binder.SignalBinder.BindCommand(signalRegistry.Get<RequestMatchPauseSignal>(), new RequestMatchPauseCommand(matchPauseModel));

			binder.SignalBinder.BindCommand(signalRegistry.Get<ExecuteTurnPhaseSignal>(), new ExecuteTurnPhaseCommand(turnPhaseModel));

			binder.BindService<MatchTurnService>(new MatchTurnService(matchStateModel));
			// MatchTickService's constructor subscribes to MatchTickSignal through GlobalContext,
			// so the signal registry must exist before Bind runs.
			binder.BindService<MatchTickService>(new MatchTickService(matchStateModel));

			// Match end rules are scheduled on MatchStartedSignal, separate from the
			// StartMatchSignal commands.
			binder.SignalBinder.BindCommand(signalRegistry.Get<MatchStartedSignal>(), new SuddenDeathMode.Commands.ScheduleMatchEndRulesCommand());
			binder.SignalBinder.BindCommand(signalRegistry.Get<StartSuddenDeathModeSignal>(), new SuddenDeathMode.Commands.StartSuddenDeathModeCommand());
			binder.SignalBinder.BindCommand(signalRegistry.Get<StartMatchSignal>(), new Chat.SetFightStatusCommand());
        
			binder.SignalBinder.BindCommand(signalRegistry.Get<SetMatchTimeOutEnabledSignal>(), new SetMatchTimeOutEnabledCommand(matchStateModel));
		}
	}
}
