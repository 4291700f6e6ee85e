using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match
{
    /// <summary>
    /// Waits until a block lands on the local player (true) or on the opponent (false).
    /// </summary>
    public class WaitForBlockTutorialStep : ITutorialStep
    {
        private readonly bool isLocalPlayer;

        public WaitForBlockTutorialStep(bool isLocalPlayer)
        {
            this.isLocalPlayer = isLocalPlayer;
        }

        public IEnumerator Execute(ITutorialController controller)
        {
            var wasBlocked = false;

            // The listener is added only once, so if the first block hits the wrong side this step
            // never finishes.
            GlobalContext.GetSignal<SpellBlockedSignal>().AddListenerOnce(block =>
            {
                if (block.DamageVo.Target.IsLocalPlayer == isLocalPlayer)
                {
                    wasBlocked = true;
                }
            });
			
            while (!wasBlocked)
            {
                yield return null;
            }
        }
    }
}
