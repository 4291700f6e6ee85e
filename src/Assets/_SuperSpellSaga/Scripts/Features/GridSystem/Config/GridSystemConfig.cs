/*
 * Wires up the grid feature. Bind creates one GridModel and one GridWaveModel and hands those same
 * instances to the model bindings, to GridService and to the commands, so all of them share grid
 * and wave state. It binds each grid signal taken from the GlobalContext signal registry to a
 * command instance, and it adds two commands to the turn phase model's PostTurnStart phase. Bind
 * relies on GlobalContext already holding the signal registry and the turn phase model when it
 * runs.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Commands;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;
using GameUtilities.Communication.Registries.impl;
using UnityUtilities.Communication.Signals.api;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Config
{
    /// <summary>
    ///     This class configures all dependencies of the GridSystem. This
    ///     includes binding: Models, Services, Signals and all their
    ///     corresponding Handlers.
    /// </summary>
    public class GridSystemConfig :
        IConfigEntry
    {
        /// <summary>
        ///     Create a new instance of a GridSystemConfig.
        /// </summary>
        public GridSystemConfig()
        {
        }

        #region -------- IConfigEntry members --------

        /// <summary>
        ///     Binds all the Models, Services, Signals and corresponding command
        ///     Handlers for events in the GridSystem.
        /// </summary>
        /// <param name="binder">
        ///     The <see cref="IBinder"/> instance you use to bind
        ///     everything.
        /// </param>
        public void Bind(IBinder binder)
        {
            // Each model is created once here and shared with everything that receives it below,
            // so a command bound to a signal acts on the same state that other code reads through
            // IGridModel or IGridWaveModel.
            GridModel gridModel = new GridModel();
            GridWaveModel gridWaveModel =
                new GridWaveModel();

            binder.BindModel<IGridModel>(gridModel);
            binder.BindModel<IGridWaveModel>(gridWaveModel);

            // GridService gets the same GridModel instance that was bound above. GridEntryService
            // takes no model.
            binder.BindService(new GridService(gridModel));
            binder.BindService(new GridEntryService());

            // Signals come from the shared registry, so the commands bound here react to the same
            // signal instances that other features dispatch.
            IRegistry<IBaseSignal> signalRegistry =
                GlobalContext.Signals;

            binder.SignalBinder.BindCommand(
                signalRegistry.Get<ClearGridSignal>(),
                new ClearGridCommand(gridModel)
            );
            binder.SignalBinder.BindCommand(
                signalRegistry.Get<ClearAllGridsSignal>(),
                new ClearAllGridsCommand()
            );
            binder.SignalBinder.BindCommand(
                signalRegistry.Get<DestroyGridEntrySignal>(),
                new DestroyGridEntryCommand(gridModel)
            );
            binder.SignalBinder.BindCommand(
                signalRegistry.Get<SetCardsPerWaveSignal>(),
                new SetCardsPerWaveCommand(gridWaveModel)
            );
            binder.SignalBinder.BindCommand(
                signalRegistry.Get<SetupGridSignal>(),
                new SetupGridCommand(gridModel, gridWaveModel)
            );
            binder.SignalBinder.BindCommand(
                signalRegistry.Get<SpawnNextWaveSignal>(),
                new SpawnNextWaveCommand(gridWaveModel)
            );
            binder.SignalBinder.BindCommand(
                signalRegistry.Get<SpawnGridEntrySignal>(),
                new SpawnGridEntryCommand(gridModel)
            );
            binder.SignalBinder.BindCommand(
                signalRegistry.Get<RandomizeGridSignal>(),
                new RandomizeGridCommand(gridModel)
            );
            // UpdateGridsSignal drives the candidate highlighting. That command builds no grid
            // model of its own and reads everything from GlobalContext when it runs.
            binder.SignalBinder.BindCommand(
                signalRegistry.Get<UpdateGridsSignal>(),
                new UpdateGridCandidatesCommand()
            );
            binder.SignalBinder.BindCommand(
                signalRegistry.Get<SetWaveAutoSpawningSignal>(),
                new SetWaveAutoSpawningCommand(gridWaveModel)
            );

            // MatchFinishedSignal is bound through the parameterless binding, with a second
            // ClearAllGridsCommand instance separate from the one bound to ClearAllGridsSignal.
            binder.SignalBinder.BindParameterlessCommand(
                signalRegistry.Get<MatchFinishedSignal>(),
                new ClearAllGridsCommand()
            );

            // Fetched from GlobalContext rather than created here, so the match system must have
            // bound it before this Bind runs.
            ITurnPhaseModel turnPhaseModel =
                GlobalContext.GetModel<ITurnPhaseModel>();
            // Gravity and clearing of blocked entries are both registered for PostTurnStart, in
            // that order, and both get the shared GridModel.
            turnPhaseModel.RegisterCommand(
                MatchSystem.Helpers.ETurnPhases.PostTurnStart,
                new ApplyGridGravityCommand(gridModel)
            );
            turnPhaseModel.RegisterCommand(
                MatchSystem.Helpers.ETurnPhases.PostTurnStart,
                new ClearBlockedGridCommand(gridModel)
            );

            // Bound with no interface type argument, unlike the two models above, and after all
            // signal and turn phase wiring.
            binder.BindModel(new GridSlotModel());
        }
        #endregion
    }
}
