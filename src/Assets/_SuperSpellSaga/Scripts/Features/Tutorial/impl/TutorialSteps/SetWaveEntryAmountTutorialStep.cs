/*
 * Tutorial step that sets the number of cards per wave to one shared amount for every player in
 * the player model, sending one signal per player, and completes in the same frame.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps
{
    public class SetWaveEntryAmountTutorialStep : ITutorialStep
    {
        private readonly ObscuredInt entryAmount;

        public SetWaveEntryAmountTutorialStep(ObscuredInt entryAmount)
        {
            this.entryAmount = entryAmount;
        }

        public IEnumerator Execute(ITutorialController controller)
        {
            // Covers only the players present when the step runs. An empty player list sends no
            // signal.
            foreach (var player in GlobalContext.GetModel<IPlayerModel>().GetPlayers())
            {
                GlobalContext.GetSignal<SetCardsPerWaveSignal>().Dispatch(player, entryAmount);
            }

            yield break;
        }
    }
}
