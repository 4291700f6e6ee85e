/*
 * Waits until the player given at construction receives damage. Execute subscribes to the damage
 * signal and polls each frame. It unsubscribes once OnPlayerDamaged sees damage aimed at that
 * player.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps
{
    public class WaitForPlayerDamagedTutorialStep : ITutorialStep
    {
        private readonly SuperSpellPlayer target;
        private bool waitingForDamage;

        public WaitForPlayerDamagedTutorialStep(SuperSpellPlayer target)
        {
            this.target = target;
        }

        public IEnumerator Execute(ITutorialController controller)
        {
            // Reset at every start so a reused instance waits for fresh damage.
            waitingForDamage = true;

            // Unlike the one-time listeners elsewhere, this one stays until the loop ends, because
            // unrelated damage events must not consume it.
            GlobalContext.GetSignal<PlayerReceivedDamageSignal>().AddListener(OnPlayerDamaged);

            while (waitingForDamage)
            {
                yield return null;
            }

            GlobalContext.GetSignal<PlayerReceivedDamageSignal>().RemoveListener(OnPlayerDamaged);
        }

        private void OnPlayerDamaged(PlayerDamageVO vo)
        {
            // Damage to any other player leaves the flag set and the step waiting.
            if (vo.Target == target)
            {
                waitingForDamage = false;
            }
        }
    }
}
