/*
 * Waits for a spell cast to start from the chosen side: by default the local player, or the other
 * side when constructed with false. Execute clears the flag, subscribes once and polls each frame.
 * The handler compares the caster's IsLocalPlayer with the stored flag.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps
{
    public class WaitForSpellCastTutorialStep : ITutorialStep
    {
        private readonly bool localPlayer;

        private bool spellCasted;

        public WaitForSpellCastTutorialStep(bool localPlayer = true)
        {
            this.localPlayer = localPlayer;
        }

        public IEnumerator Execute(ITutorialController controller)
        {
            // Reset so a reused instance waits for a new cast instead of ending on the previous
            // one.
            spellCasted = false;
            // Listens once: if the cast comes from the other side, the listener is registered again
            // and the step keeps waiting.
            GlobalContext.GetSignal<SpellCastStartedSignal>().AddListenerOnce(OnSpellCastStarted);

            while (!spellCasted)
            {
                yield return null;
            }
        }

        private void OnSpellCastStarted(SpellCastVO castVo)
        {
            // For example, with localPlayer false, a local cast gives true == false, so the flag
            // stays false.
            spellCasted = castVo.Caster.IsLocalPlayer == localPlayer;
            if (!spellCasted)
            {
                GlobalContext.GetSignal<SpellCastStartedSignal>().AddListenerOnce(OnSpellCastStarted);
            }
        }
    }
}
