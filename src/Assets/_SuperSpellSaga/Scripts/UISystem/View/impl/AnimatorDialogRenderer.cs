/*
 * Renders dialog opening and closing through the animator's "IsOpen" bool, and finishes each
 * transition when an animation state event reports that the open or closed state was entered. Open
 * and Close only set the parameter; completion comes later through the listener callback.
 */
using Assets.GameToolBox.UnityUtilities.Animation.AnimationEvents;
using UnityUtilities.Animation.AnimationEvents.Helpers;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.UISystem.View.impl
{
    /// <summary>
    /// Dialog renders opening and closing using an animator
    /// </summary>
    public class AnimatorDialogRenderer : DialogRenderer, IAnimationStateEventListener
    {
        [SerializeField]
        private Animator animator;

        private int closedStateHash;
        private int openStateHash;

        [SerializeField]
        private string openState = "Open";

        [SerializeField]
        private string closedState = "Closed";

        private void Awake()
        {
            // Names are hashed once in Awake, so they must be set before then; the hashes are
            // compared with the short-name hashes carried by state events.
            closedStateHash = Animator.StringToHash(closedState);
            openStateHash = Animator.StringToHash(openState);
        }

        public override void Open()
        {
            SetIsOpen(true);
        }

        public override void Close()
        {
            SetIsOpen(false);
        }

        void IAnimationStateEventListener.OnStateEventOccured(EAnimatorStateEventTypes stateEventTypes, int stateShortNameHash)
        {
            // Only state-enter events count; other event types, and states other than the two
            // configured ones, are ignored.
            if (stateEventTypes == EAnimatorStateEventTypes.StateEntered)
            {
                if (stateShortNameHash == openStateHash)
                {
                    FinishOpen();
                }
                else if (stateShortNameHash == closedStateHash)
                {
                    FinishClose();
                }
            }
        }

        private void SetIsOpen(bool isOpen)
        {
            animator.SetBool("IsOpen", isOpen);
        }
    }
}
