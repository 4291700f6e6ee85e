/*
 * Resets tutorial progress by swapping in a fresh progress object on the shared model, then
 * dispatching the save signal so the reset state gets saved.
 */
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Models;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Signals.Core;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.VOs;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Commands.Core
{
    public class ResetTutorialCommand : ICommand {
        private readonly TutorialModel model;

        public ResetTutorialCommand(TutorialModel model) {
            this.model = model;
        }

        public void Execute() {
            // The whole object is replaced rather than cleared, so code holding the old progress
            // object keeps its data; the new one has TutorialVersion set to "0.1".
            model.TutorialProgress = new GameTutorialProgressVO {
                TutorialVersion = "0.1"
            };
            // The save runs after the swap, so it sees the new progress object.
            GlobalContext.GetSignal<SaveTutorialProgressSignal>().Dispatch();
        }
    }
}
