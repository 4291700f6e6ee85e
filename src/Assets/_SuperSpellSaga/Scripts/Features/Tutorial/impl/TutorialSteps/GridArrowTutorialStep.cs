/*
 * Guides the local player along a grid path. It shows the path, hides it as soon as the spell
 * chain changes, and finishes once a lock-in passes the spell chain validity check. A lock-in that
 * fails the check shows the path again. Both signal listeners are added when Execute starts and
 * removed after the wait loop ends.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.VOs;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps
{
    public class GridArrowTutorialStep : ITutorialStep
    {
        private readonly GridPathAnimationVO pathData;
        /// <summary>
        /// Set by OnActionRegistered and polled by Execute. It is reset at the start of Execute, so
        /// the same instance can run again.
        /// </summary>
        private bool lockedIn;

        public GridArrowTutorialStep(GridPathAnimationVO pathData)
        {
            this.pathData = pathData;
        }

        public IEnumerator Execute(ITutorialController controller)
        {
            lockedIn = false;

            GlobalContext.GetSignal<ShowGridPathSignal>().Dispatch(pathData);
            GlobalContext.GetSignal<SpellChainUpdatedSignal>().AddListener(OnSpellChainUpdated);
            GlobalContext.GetSignal<LocalPlayerActionRegisteredSignal>().AddListener(OnActionRegistered);

            while (!lockedIn)
            {
                yield return null;
            }
            GlobalContext.GetSignal<SpellChainUpdatedSignal>().RemoveListener(OnSpellChainUpdated);
            GlobalContext.GetSignal<LocalPlayerActionRegisteredSignal>().RemoveListener(OnActionRegistered);
        }

        /// <summary>
        /// Only lock-in actions are considered. The chain checked is the owner's preview spell
        /// chain for the action's chain id.
        /// </summary>
        private void OnActionRegistered(IAction action)
        {
            if (action is LockInSelectionAction)
            {
                var spellChain = GlobalContext.GetModel<IMatchPlayerInputModel>().GetPlayerInputState(action.Owner).GetPreviewSpellChain(action.ActionChainId);
                if (GlobalContext.GetService<MatchInputService>().IsSpellChainValid(spellChain, true))
                {
                    // A valid lock-in both ends the wait in Execute and removes the hint path.
                    lockedIn = true;
                    GlobalContext.GetSignal<HideGridPathSignal>().Dispatch();
                }
                else
                {
                    // Shows the hint again after a lock-in that fails the check, since the chain
                    // updates that led to it had hidden the path.
                    GlobalContext.GetSignal<ShowGridPathSignal>().Dispatch(pathData);
                }
            }
        }

        /// <summary>
        /// Any chain change hides the path, whatever its action type. Both arguments are ignored.
        /// </summary>
        private void OnSpellChainUpdated(ISpellChain spellChain, EActionTypes spellChainActionType)
        {
            GlobalContext.GetSignal<HideGridPathSignal>().Dispatch();
        }
    }
}
