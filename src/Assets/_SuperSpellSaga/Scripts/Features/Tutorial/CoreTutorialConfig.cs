/*
 * Wires the tutorial feature. One TutorialModel is created and shared by the load, save,
 * register-finished and reset commands, and each command is bound to its signal. A TutorialService
 * is registered and the model is exposed as ITutorialModel. Load and save get the same storage
 * key. The load signal is dispatched only after all bindings, so the load command, and the save it
 * may trigger, are already bound.
 */
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Commands.Core;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Models;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Services;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Signals.Core;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.api;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityUtilities.Communication;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial
{
    [CreateAssetMenu(fileName = "Config_Tutorial", menuName = "SuperSpellSaga/Configuration/Tutorial Config",
        order = 1)]
    public class CoreTutorialConfig : AConfigDefinition
    {
        /// <summary>
        /// Storage key for progress, held as an ObscuredString and passed to both the load and save
        /// commands.
        /// </summary>
        [SerializeField] private ObscuredString tutorialProgressKey = "tutorialProgress";
        
        public override void Bind(IBinder binder)
        {
            var tutorialModel = new TutorialModel();

            binder.BindService<TutorialService>(new TutorialService());

            binder.SignalBinder.BindCommand(GlobalContext.GetSignal<LoadTutorialProgressSignal>(),
                new LoadTutorialProgressCommand(tutorialModel, tutorialProgressKey));
            
            binder.SignalBinder.BindCommand(GlobalContext.GetSignal<SaveTutorialProgressSignal>(),
                new SaveTutorialProgressCommand(tutorialModel, tutorialProgressKey));

            binder.SignalBinder.BindCommand(GlobalContext.GetSignal<RegisterFinishedTutorialSignal>(),
                new RegisterFinishedTutorialCommand(tutorialModel));
            
            binder.SignalBinder.BindCommand(GlobalContext.GetSignal<ResetTutorialSignal>(),
                new ResetTutorialCommand(tutorialModel));
            
            binder.BindModel<ITutorialModel>(tutorialModel);
            
            // Must stay after the bindings above, or the dispatch would reach no load command.
            GlobalContext.GetSignal<LoadTutorialProgressSignal>().Dispatch();
        }
    }
}
