/*
 * Waits until a spell block lands on the side chosen at construction: true waits for the local
 * player's side, false for the other side. Execute clears the flag, subscribes once and polls each
 * frame. OnSpellBlocked sets the flag on a match and otherwise subscribes again. This keeps one
 * listener pending until the wanted block arrives.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match
{
    public class WaitForBlockTutorialStep : ITutorialStep
    {
        private readonly bool isLocalPlayer;

        private bool wasBlocked;

        public WaitForBlockTutorialStep(bool isLocalPlayer)
        {
            this.isLocalPlayer = isLocalPlayer;
        }

        public IEnumerator Execute(ITutorialController controller)
        {
            // Resetting here lets a reused instance wait again; without it, a second run would end
            // at once from the previous result.
            wasBlocked = false;
            // Listens once: if the block lands on the other side, the listener is added again and
            // the step keeps waiting.
            GlobalContext.GetSignal<SpellBlockedSignal>().AddListenerOnce(OnSpellBlocked);

            while (!wasBlocked)
            {
                yield return null;
            }
        }

        private void OnSpellBlocked(DamageBlockVO block)
        {
            // For example, with isLocalPlayer false, a block on the local player gives true ==
            // false, so the flag stays false and the step keeps waiting.
            wasBlocked = block.DamageVo.Target.IsLocalPlayer == isLocalPlayer;
            if (!wasBlocked)
            {
                GlobalContext.GetSignal<SpellBlockedSignal>().AddListenerOnce(OnSpellBlocked);
            }
        }
    }
}
