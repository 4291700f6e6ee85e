/*
 * Shows a grid path hint and waits until the local player locks in a spell chain. Execute
 * subscribes to chain updates, dispatches the path, then subscribes to lock-in success and
 * failure. It polls each frame while running, then hides the path and removes all three listeners.
 * While waiting, the handlers follow the local player's input: the hint hides once a chain begins.
 * It comes back when the chain is emptied or a lock-in fails. A successful lock-in ends the step.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps
{
    public class ShowGridArrowTutorialStep : ITutorialStep
    {
        private readonly GridPathAnimationVO pathData;
        /// <summary>
        /// Cleared only by a local lock-in; Execute's loop polls it.
        /// </summary>
        private bool running;

        public ShowGridArrowTutorialStep(GridPathAnimationVO pathData)
        {
            this.pathData = pathData;
        }

        public IEnumerator Execute(ITutorialController controller)
        {
            running = true;

            GlobalContext.GetSignal<SpellChainUpdatedSignal>().AddListener(OnSpellChainUpdated);
            GlobalContext.GetSignal<ShowGridPathSignal>().Dispatch(pathData);
            GlobalContext.GetSignal<SpellChainLockedInSignal>().AddListener(OnSpellChainLockIn);
            GlobalContext.GetSignal<SpellChainLockInFailedSignal>().AddListener(OnSpellChainLockInFailed);

            while (running)
            {
                yield return null;
            }

            // Hiding after the loop ensures the hint is gone even if a failed lock-in or an
            // emptied chain had shown it again.
            GlobalContext.GetSignal<HideGridPathSignal>().Dispatch();

            GlobalContext.GetSignal<SpellChainUpdatedSignal>().RemoveListener(OnSpellChainUpdated);
            GlobalContext.GetSignal<SpellChainLockedInSignal>().RemoveListener(OnSpellChainLockIn);
            GlobalContext.GetSignal<SpellChainLockInFailedSignal>().RemoveListener(OnSpellChainLockInFailed);
        }

        private void OnSpellChainUpdated(ISpellChain spellChain, EActionTypes actionType)
        {
            // Opponent chains are ignored so the hint reacts only to local input.
            if (!spellChain.Owner.IsLocalPlayer)
            {
                return;
            }

            switch (actionType)
            {
                case EActionTypes.Select:
                    // Length 1 after a select means the first tile was just picked; further
                    // selects give 2, 3 and so on and leave the hint hidden.
                    if (spellChain.ChainLength == 1)
                    {
                        GlobalContext.GetSignal<HideGridPathSignal>().Dispatch();
                    }
                    break;
                case EActionTypes.Deselect:
                    // Length 0 after a deselect means the chain was fully undone, so the path is
                    // shown again; partial undos keep it hidden.
                    if (spellChain.ChainLength == 0)
                    {
                        GlobalContext.GetSignal<ShowGridPathSignal>().Dispatch(pathData);
                    }
                    break;
            }
        }

        private void OnSpellChainLockIn(ISpellChain spellChain)
        {
            if (spellChain.Owner.IsLocalPlayer)
            {
                running = false;
            }
        }

        private void OnSpellChainLockInFailed(ISpellChain spellChain)
        {
            // Running stays true here, so the step keeps waiting with the hint visible again for
            // another try.
            if (spellChain.Owner.IsLocalPlayer)
            {
                GlobalContext.GetSignal<ShowGridPathSignal>().Dispatch(pathData);
            }
        }
    }
}
