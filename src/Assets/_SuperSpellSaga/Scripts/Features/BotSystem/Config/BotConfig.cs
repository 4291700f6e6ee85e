/*
 * Wires the bot feature into the game. It creates one MatchBotModel, exposes it as IMatchBotModel,
 * registers BotLogicService and binds each bot command to its trigger. Attach, detach and pause
 * react to their own signals. Match start starts the bots, match finish stops them, and each turn
 * start refreshes bot turn numbers. All commands get the same model instance, so they share one
 * active-bot list and one started flag.
 */
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Commands;
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;
using GameUtilities.Communication.Registries.impl;
using UnityUtilities.Communication.Signals.api;

namespace Assets._SuperSpellSaga.Scripts.Features.BotSystem.Config
{
    public class BotConfig : IConfigEntry
    {
        public void Bind(IBinder binder)
        {
            var matchBotModel = new MatchBotModel();

            //  Model
            binder.BindModel<IMatchBotModel>(matchBotModel);

            //  Service
            binder.BindService<BotLogicService>(new BotLogicService());
           
            //  Signal commands
            var globalModelRegistry = GlobalContext.Signals;
            binder.SignalBinder.BindCommand<SuperSpellPlayer, BotDefinition>(globalModelRegistry.Get<AttachBotToPlayerSignal>(), new AttachBotToPlayerCommand(matchBotModel));
            binder.SignalBinder.BindCommand<SuperSpellPlayer>(globalModelRegistry.Get<DetachBotFromPlayerSignal>(), new DetachBotFromPlayerCommand(matchBotModel));
            binder.SignalBinder.BindCommand<CodeStage.AntiCheat.ObscuredTypes.ObscuredBool>(globalModelRegistry.Get<PauseBotsSignal>(), new PauseBotsCommand(matchBotModel));
            binder.SignalBinder.BindCommand(GlobalContext.GetSignal<MatchStartedSignal>(), new StartBotsCommand(matchBotModel));

            // Needs the turn phase model to be retrievable when Bind runs; UpdateBotTurnsCommand
            // then runs at each TurnStart phase.
            var turnPhaseModel = GlobalContext.GetModel<ITurnPhaseModel>();
            turnPhaseModel.RegisterCommand(MatchSystem.Helpers.ETurnPhases.TurnStart, new UpdateBotTurnsCommand(matchBotModel));

            // The finish signal carries a MatchResultVO, and this binding discards it so the
            // parameterless stop command can run.
            binder.SignalBinder.BindParameterlessCommand<MatchResultVO>(GlobalContext.GetSignal<MatchFinishedSignal>(), new StopBotsCommand(matchBotModel));
        }
    }
}
