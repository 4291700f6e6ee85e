/*
 * Marks a tutorial key as finished in the shared tutorial model and, when that changes the stored
 * keys, dispatches a signal asking for tutorial progress to be saved.
 */
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Models;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Signals.Core;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Commands.Core
{
    public class RegisterFinishedTutorialCommand : ICommand<string> {
        private readonly TutorialModel model;

        public RegisterFinishedTutorialCommand(TutorialModel model) {
            this.model = model;
        }

        public void Execute(string tutorialKey) {
            var set = model.TutorialProgress.FinishedTutorialKeys;
            // A save is dispatched only when Add returns true, so a call that adds nothing new
            // triggers no save.
            if (set.Add(tutorialKey)) {
                GlobalContext.GetSignal<SaveTutorialProgressSignal>().Dispatch();
            }
        }
    }
}
