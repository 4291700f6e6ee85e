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
            var isListening = false;

            // The listener is added only once per signal, so it is added again while the awaited
            // side has not been blocked yet.
            while (!wasBlocked)
            {
                if (!isListening)
                {
                    isListening = true;
                    GlobalContext.GetSignal<SpellBlockedSignal>().AddListenerOnce(block =>
                    {
                        isListening = false;
                        if (block.DamageVo.Target.IsLocalPlayer == isLocalPlayer)
                        {
                            wasBlocked = true;
                        }
                    });
                }

                if (wasBlocked)
                {
                    break;
                }

                yield return null;
            }
        }
    }
}
