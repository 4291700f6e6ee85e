/*
 * Wires the match input feature into the signal and command layer. It creates one player-input
 * model and one action model, binds both along with the two services built over them, and maps
 * each input signal to a command. Commands that touch input rules, the input-allowed flag, grid
 * changes or input start and finish share the input model. Commands that register, schedule or
 * cancel actions share the action model. Two commands are also attached to turn phases, so player
 * actions are executed at TurnStart and pending ones are scheduled at PostTurnStart.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Commands;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Commands;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Config
{
    public class MatchInputConfig : IConfigEntry
    {
        public void Bind(IBinder binder)
        {
            // This one instance is bound as the model and passed to the service and commands
            // below, so they all read and write the same state.
            var matchInputModel = new MatchPlayerInputModel();
            binder.BindModel<IMatchPlayerInputModel>(matchInputModel);

            var matchActionModel = new MatchActionModel();
            binder.BindModel<IMatchActionModel>(matchActionModel);

            // Each service is given the concrete model, not the interface bound above.
            binder.BindService(new MatchInputService(matchInputModel));
            binder.BindService(new MatchActionService(matchActionModel));

            // Every signal is looked up from the global registry, so all senders and these
            // commands meet on the same signal instances.
            var signals = GlobalContext.Signals;
            binder.SignalBinder.BindCommand(signals.Get<SpellChainLockedInSignal>(), new BuildSpellFromSpellChainCommand());
            binder.SignalBinder.BindCommand(signals.Get<SetSpellChainInputRulesSignal>(), new SetSpellChainInputRulesCommand(matchInputModel));
            binder.SignalBinder.BindCommand(signals.Get<RegisterPlayerActionSignal>(), new RegisterLocalPlayerActionCommand(matchActionModel));
            binder.SignalBinder.BindCommand(signals.Get<ScheduleActionSignal>(), new ScheduleActionCommand(matchActionModel));
            binder.SignalBinder.BindCommand(signals.Get<CancelActionSignal>(), new CancelActionCommand(matchActionModel));
            binder.SignalBinder.BindCommand(signals.Get<SetInputAllowedSignal>(), new SetInputAllowedCommand(matchInputModel));
            binder.SignalBinder.BindCommand(signals.Get<OverrideSpellChainRuleSetSignal>(), new OverrideSpellChainRuleSetCommand(matchInputModel));
            binder.SignalBinder.BindCommand(GlobalContext.GetSignal<Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals.UpdateGridsSignal>(), new HandleSpellBuildGridChangeCommand(matchInputModel));

            // The turn-phase model is fetched from GlobalContext here, so it must already be bound
            // before this Bind runs, or there is nothing to register on.
            var matchModel = GlobalContext.GetModel<ITurnPhaseModel>();
            matchModel.RegisterCommand(ETurnPhases.TurnStart, new ExecutePlayerActionsCommand(matchActionModel, matchInputModel));
            matchModel.RegisterCommand(ETurnPhases.PostTurnStart, new SchedulePendingActionsCommand(matchActionModel));

            // Input start and finish both receive the input model, which holds IsInputRunning.
            // UpdateGridCandidatesCommand is built without any model.
            binder.SignalBinder.BindCommand(signals.Get<PlayerGridInputStartedSignal>(), new PlayerGridInputStartedCommand(matchInputModel));
            binder.SignalBinder.BindCommand(signals.Get<PlayerGridInputFinishedSignal>(), new PlayerGridInputFinishedCommand(matchInputModel));
            binder.SignalBinder.BindCommand(signals.Get<UpdateGridCandidatesSignal>(), new UpdateGridCandidatesCommand());
        }
    }
}
